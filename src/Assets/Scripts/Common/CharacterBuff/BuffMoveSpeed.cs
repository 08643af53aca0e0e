/*
 * Timed overlay buff on move speed. It turns origin speed plus the combined value into a clamped
 * speed and hands that to characterControl.ChangeMoveSpeed.
 */
using UnityEngine;
namespace Game
{
    public class BuffMoveSpeed : BuffBaseOverlayWithEffect
    {
        public static void ChangeMoveSpeed(CharacterCom character, float time, float value, string effect)
        {
            character.characterBuff.buffMoveSpeed.Start(time, value, effect);
        }

        public void Start(float time, float value, string effect)
        {
            TrueStart(time, value, effect);
        }
        
        public void TrueStart(float time, float value, string effect)
        {
            Start(time, value, effect, null);
        }

        protected override void OnUpdateValues()
        {
            float finalValue = character.characterControl.originMoveSpeed + value;
            // Keeps speed between 0.1 and 100, so a large slow can never drive it to zero or
            // below. Origin 5 with value -8 gives -3, which is clamped to 0.1.
            finalValue = Mathf.Clamp(finalValue, 0.1f, 100f);
            character.characterControl.ChangeMoveSpeed(finalValue, true);
        }
    }
}
