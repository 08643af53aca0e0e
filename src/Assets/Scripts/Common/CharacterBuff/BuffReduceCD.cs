/*
 * Timed overlay buff that shortens unlocked, non-passive skill cooldowns by a fraction of their
 * original length. The static entry and Start take the effect before the value, while TrueStart
 * takes the value first. TrueStart also cuts each skill's remaining cooldown at once, but
 * OnUpdateValues only rescales the full CD.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game {
    public class BuffReduceCD : BuffBaseOverlayWithEffect {
        public static void ReduceCD(CharacterCom character, float time, string effectObject, float value) {
            character.characterBuff.BuffReduceCd.Start(time, effectObject, value);
        }

        public void Start(float time, string effectObject, float value) {
            TrueStart(time, value, effectObject);
        }

        /// <summary>
        /// Here value is this call's parameter, not the combined overlay value.
        /// </summary>
        public void TrueStart(float time, float value, string effect) {
            Start(time, value, effect, null);
            List<CharacterSkillSlot> skills = character.characterSkill.skillSlots;
            foreach (CharacterSkillSlot skill in skills) {
                if (skill.unlocked && !skill.isPassive) {
                    // Example: originCD 10 and value 0.2 give addCD 2 and CD 8, and a remaining 5
                    // becomes 3. A remaining 1 would become -1 and is clamped to 0.
                    float addCD = skill.originCD * value;
                    skill.CD = skill.originCD - addCD;
                    skill.currentCD -= addCD;
                    skill.currentCD = Mathf.Clamp(skill.currentCD, 0, skill.CD);
                }
            }
        }

        /// <summary>
        /// Uses the combined value and leaves currentCD alone. When the value returns to 0, CD goes
        /// back to originCD without changing the remaining time.
        /// </summary>
        protected override void OnUpdateValues()
        {
            List<CharacterSkillSlot> skills = character.characterSkill.skillSlots;
            foreach (CharacterSkillSlot skill in skills) {
                if (skill.unlocked && !skill.isPassive) {
                    float addCD = skill.originCD * value;
                    skill.CD = skill.originCD - addCD;
                }
            }
        }
    }
}
