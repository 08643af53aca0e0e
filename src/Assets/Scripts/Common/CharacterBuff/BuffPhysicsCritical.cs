/*
 * Timed overlay buff on physicsCritical. The static helper and the wrappers reach the base Start
 * with null user data, and OnUpdateValues recomputes the stat.
 */
namespace Game
{
    public class BuffPhysicsCritical : BuffBaseOverlayWithEffect
    {
        public static void ChangePhysicsCritical(CharacterCom character, float time, float value, string effect)
        {
            character.characterBuff.buffPhysicsCritical.Start(time, value, effect);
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
        /// Recomputed from originPhysicsCritical each time, so the buff never compounds, and a
        /// combined value of 0 restores the base stat.
        /// </summary>
        protected override void OnUpdateValues()
        {
            character.characterAttack.physicsCritical = character.characterAttack.originPhysicsCritical + value;
        }
    }
}
