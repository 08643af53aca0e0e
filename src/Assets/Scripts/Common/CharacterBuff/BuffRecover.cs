/*
 * Timed overlay buff on HPRecover. The static helper and the wrappers feed the base Start with
 * null user data.
 */
using UnityEngine;

namespace Game {
    public class BuffRecover : BuffBaseOverlayWithEffect {
        public static void ChangeRecover(CharacterCom character, float time, float value, string effect) {
            character.characterBuff.BuffRecover.Start(time, value,effect);
        }

        public void Start(float time, float value, string effect) {
            TrueStart(time, value, effect);
        }

        public void TrueStart(float time, float value, string effect) {
            Start(time, value, effect, null);
        }

        /// <summary>
        /// Sets HPRecover to its origin plus the combined value, so the stat returns to
        /// originHPRecover when the value drops to 0.
        /// </summary>
        protected override void OnUpdateValues()
        {
            character.characterHealth.HPRecover = character.characterHealth.originHPRecover + value;
        }
    }
}
