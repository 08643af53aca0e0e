/*
 * Gives the same heal over time as its base, but the earning rate passed to BuffHoldCure comes
 * from the earing skill argument instead of the skill's magic or physical earning; isMagicDamage
 * is still passed through.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 利用技能参数的收益倍率 计算 持续治疗
    /// </summary>
    public class SkillBuffHoldCure_EarnFromSkillArg : SkillBuffHoldCure
    {
        public SkillArg earing;

        void Awake()
        {
            skillBase.doSkillAffectDic[acceptAffectIndex] += HandleOnSkillAffect;
        }

        protected void HandleOnSkillAffect(CharacterCom c)
        { 
            var info = skillBase.skillInfo;
            bool isMagic = info.isMagicDamage;
            float earingV = earing.Value(skillBase);
            BuffHoldCure.HoldCure(c, info.user,
                power.Value(skillBase), interval.Value(skillBase),
                time.Value(skillBase), isMagic, earingV, separate, buffEffect);
        }
    }
}
