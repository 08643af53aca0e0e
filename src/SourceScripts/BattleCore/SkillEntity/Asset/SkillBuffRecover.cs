/*
 * On each affect event for acceptAffectIndex, changes the target's HP recovery through a timed
 * buff. The amount is pct percent of the target's base HP recovery plus a flat value, negated
 * unless add is set. BuffRecover applies it for the duration taken from time.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 技能效果：生命恢复
    /// </summary>
    [AddComponentMenu("sgl/Skill/Buff Recover(恢复)")]
    public class SkillBuffRecover : SkillBaseAssist
    {
        public SkillAffectIndex acceptAffectIndex;
        public bool add = false;
        public SkillArg time;
        public SkillArg pct;
        public SkillArg value;
        [CheckResourceAttr]
        public string buffEffect;
        public SkillBuffRecover()
        {

        }
        void Awake()
        {
            skillBase.doSkillAffectDic[acceptAffectIndex] += HandleOnSkillAffect;
        }
        private void HandleOnSkillAffect(CharacterCom c)
        {
            float initValue = c.characterHealth.originHPRecover;
            float per = pct.Value(skillBase)/100;
            // Example: base recovery 40, pct 25 and value 2 give 0.25*40+2 = 12.
            float changeValue = per*initValue;
            changeValue += value.Value(skillBase);
            if(!add)
            {
                changeValue = -changeValue;
            }
            BuffRecover.ChangeRecover(c, time.Value(skillBase), changeValue, buffEffect);
        }
    }
}
