/*
 * Timed overlay buff on magicCritical. The static helper and both wrappers reach the base Start
 * with null user data, and OnUpdateValues rewrites the stat from its origin plus the combined
 * overlay value.
 */
namespace Game
{
    public class BuffMagicCritical : BuffBaseOverlayWithEffect
    {
        public static void ChangeMagicCritical(CharacterCom character, float time, float value, string effect)
        {
            character.characterBuff.buffMagicCritical.Start(time, value, effect);
        }

        public void Start(float time, float value, string effect)
        {
            TrueStart(time, value, effect);
        }

        public void TrueStart(float time, float value, string effect)
        {
            Start(time, value, effect, null);
        }

        /// <summary>
        /// The stat is rebuilt from originMagicCritical rather than incremented, so repeated
        /// updates never compound, and a value of 0 restores the base stat.
        /// </summary>
        protected override void OnUpdateValues()
        {
            character.characterAttack.magicCritical = character.characterAttack.originMagicCritical + value;
        }
    }
}
