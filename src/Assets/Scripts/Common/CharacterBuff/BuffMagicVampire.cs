/*
 * Timed overlay buff on the health component's magicVampire. Callers go through the static helper
 * to the BuffMagicVampire instance on characterBuff, then on to the base Start with null user
 * data.
 */
namespace Game
{
    public class BuffMagicVampire : BuffBaseOverlayWithEffect
    {
        public static void ChangeMagicVampire(CharacterCom character, float time, float value, string effect)
        {
            character.characterBuff.BuffMagicVampire.Start(time, value,effect);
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
        /// Writes origin plus value and never accumulates, so the stat returns to
        /// originMagicVampire once the combined value is 0.
        /// </summary>
        protected override void OnUpdateValues()
        {
            character.characterHealth.magicVampire = character.characterHealth.originMagicVampire + value;
        }
    }
}
