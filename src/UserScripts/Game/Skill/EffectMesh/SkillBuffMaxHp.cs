/*
 * Changes the max HP of each character hit at acceptIndex for a set time. The change is pct
 * percent of base max HP plus value. Current HP shifts by the same amount right away.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Game
{
    public class SkillBuffMaxHp : SkillBaseAssist
    {
        public SkillAffectIndex acceptAffectIndex;//接受什么技能影响（主要是通过什么技能进行影响）

        public bool add;//增加还是减少

        public SkillArg time;//持续时间

        public SkillArg pct;//百分比

        public SkillArg value;//值

        [CheckResourceAttr("")]
        public string buffEffect;//buff的特效

        private void Awake()
        {
            skillBase.doSkillAffectDic[acceptAffectIndex] += OnSkillAffect;
        }

        private void OnSkillAffect(CharacterCom c)
        {
            float originValue = c.characterHealth.originHPMax;
            float changeValue = pct.Value(skillBase) / 100f * originValue;
            changeValue += value.Value(skillBase);
            if (!add)
            {
                changeValue = -changeValue;
            }

            BuffMaxHP.ChangeMaxHP(c, time.Value(skillBase), changeValue, buffEffect);
            // Current HP moves along with max HP. For example, a change of -150 removes 150 HP
            // immediately.
            c.characterHealth.HP += changeValue;
        }
    }
}
