/*
 * Timed overlay buff that exposes a cooldown speed multiplier in finalValue instead of writing any
 * character stat.
 */
using UnityEngine;

namespace Game {
    public class BuffSpeedUpCD : BuffBaseOverlayWithEffect {
        /// <summary>
        /// Starts at 1, so the multiplier is neutral before any update.
        /// </summary>
        public float finalValue = 1;

        public static void SpeedUpCD(CharacterCom character, float time, string effectObject, float value) {
            character.characterBuff.buffSpeedUpCd.Start(time, effectObject, value);
        }

        public void Start(float time, string effectObject, float value) {
            TrueStart(time, value, effectObject);
        }

        public void TrueStart(float time, float value, string effect) {
            Start(time, value, effect, null);
        }
        
        /// <summary>
        /// The multiplier is 1 plus the combined value: 0.5 gives 1.5 and 0 gives back 1. Sealed,
        /// so subclasses keep this formula.
        /// </summary>
        sealed protected override void OnUpdateValues()
        {
            finalValue = 1 + value;
        }
    }
}
