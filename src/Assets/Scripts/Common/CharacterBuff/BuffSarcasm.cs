/*
 * Timed single-instance buff with an effect that records which character caused it. A new call
 * replaces the stored source, and the buff stops as soon as debuffs are removed.
 */
using UnityEngine;

namespace Game {
    public class BuffSarcasm : BuffBaseWithEffect {
        public CharacterCom source;

        public static void Sarcasm(CharacterCom character, CharacterCom sarcasmSource, float time, string effectObject) {
            character.characterBuff.buffSarcasm.Start(sarcasmSource, time, effectObject);
        }

        public void Start(CharacterCom sarcasmSource, float time, string effectObject) {
            TrueStart(sarcasmSource,time, effectObject);
        }

        public void TrueStart(CharacterCom source,float time, string effect) {
            this.Start(time, effect);
            this.source = source;
        }

        /// <summary>
        /// Stopping here lets debuff removal end this buff before its timer runs out.
        /// </summary>
        public override void OnRemoveDebuff() {
            Stop();
        }
    }
}
