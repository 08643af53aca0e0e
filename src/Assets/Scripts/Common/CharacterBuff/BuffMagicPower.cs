/*
 * Timed overlay buff on magic power. ChangeMagicPower goes to the character's buffMaigcPower
 * instance, then through Start and TrueStart to the base Start with null user data.
 */
namespace Game
{
    public class BuffMagicPower : BuffBaseOverlayWithEffect
    {
        public static void ChangeMagicPower(CharacterCom character, float time, float value, string effect)
        {
            character.characterBuff.buffMaigcPower.Start(time, value, effect);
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
        /// The stat is set to origin plus value rather than current plus value, so recomputing is
        /// idempotent. Origin 50 with value 10 gives 60, and value 0 gives 50 again.
        /// </summary>
        protected override void OnUpdateValues()
        {
            character.characterAttack.magicPower = character.characterAttack.originMagicPower + value;
        }
    }
}
