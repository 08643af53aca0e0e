/*
 * Starts a heal over time on each character hit through acceptAffectIndex, with the skill user as
 * the source. It passes power, tick interval, duration, split count and the skill's magic or
 * physical earning to BuffHoldCure.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 持续治疗
    /// </summary>
    public class SkillBuffHoldCure : SkillBaseAssist
    {
        public SkillAffectIndex acceptAffectIndex;
        public SkillArg power;
        public SkillArg interval;
        public SkillArg time;
        public int separate = 1;

        [CheckResourceAttr]
        public string buffEffect;
        void Awake()
        {
            skillBase.doSkillAffectDic[acceptAffectIndex] += HandleOnSkillAffect;
        }

        protected void HandleOnSkillAffect(CharacterCom c)
        {
            var info = skillBase.skillInfo;
            bool isMagic = info.isMagicDamage;
            // isMagicDamage picks which earning rate scales the heal.
            float earing = isMagic ? info.magicEarning : info.physicsEarning;
            BuffHoldCure.HoldCure(c, info.user, 
                power.Value(skillBase), interval.Value(skillBase), time.Value(skillBase), isMagic, earing, 
                separate, buffEffect);
        }
    }
}
