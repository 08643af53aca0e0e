/*
 * Timed overlay buff on the health component's physicsVampire. The static helper goes through the
 * BuffPhysicsVampire instance on characterBuff to the base Start with null user data.
 */
namespace Game
{
    public class BuffPhysicsVampire : BuffBaseOverlayWithEffect
    {
        public static void ChangePhysicsVampire(CharacterCom character, float time, float value, string effect)
        {
            character.characterBuff.BuffPhysicsVampire.Start(time, value, effect);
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
        /// Rebuilt from originPhysicsVampire on every update, so stacking never compounds, and a
        /// combined value of 0 restores the base stat.
        /// </summary>
        protected override void OnUpdateValues()
        {
            character.characterHealth.physicsVampire = character.characterHealth.originPhysicsVampire + value;
        }
    }
}
