/*
 * Timed overlay buff on physicsPower. Its static entry is named ChangeAttackPower and reaches the
 * base Start through Start and TrueStart with null user data.
 */
namespace Game
{
    public class BuffPhysicsPower : BuffBaseOverlayWithEffect
    {
        public static void ChangeAttackPower(CharacterCom character, float time, float value, string effect)
        {
            character.characterBuff.buffPhysicsPower.Start(time, value, effect);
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
        /// Uses origin plus value rather than current plus value. Origin 30 with value 15 yields 45
        /// however many times this runs.
        /// </summary>
        protected override void OnUpdateValues()
        {
            character.characterAttack.physicsPower = character.characterAttack.originPhysicsPower + value;
        }
    }
}
