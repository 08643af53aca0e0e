/*
 * Changes the physical armor of each character hit at acceptIndex for a set time. The change is
 * pct percent of base physical armor plus value, negated when add is off, and a raise or drop
 * label is shown.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Game
{
    public class SkillBuffPhysicsArmor : SkillBaseAssist
    {
        public SkillAffectIndex acceptAffectIndex;//接受什么技能影响（主要是通过什么技能进行影响）

        public SkillArg time;//持续时间

        public bool add;//增加还是减少

        public SkillArg pct;//百分比

        public SkillArg value;//值

        [CheckResourceAttr("")]
        public string buffEffect;//buff的特效

        private void Awake()
        {
            skillBase.doSkillAffectDic[acceptAffectIndex] += HandleOnSkillAffect;
        }

        private void HandleOnSkillAffect(CharacterCom c)
        {
            float originValue = c.characterHealth.originPhysicsArmor;
            // For example, pct 25 with a base armor of 40 and value 10 gives 20. With add off,
            // that becomes -20 before it reaches ChangeDefense.
            float changeValue = pct.Value(skillBase) / 100f * originValue;
            changeValue += value.Value(skillBase);
            if (!add)
            {
                changeValue = -changeValue;
                HUDText.SpawnDeBuff(c, "护甲下降");
            }
            else
            {
                HUDText.SpawnBuff(c, "护甲提升");
            }

            BuffChangePhysicsDefense.ChangeDefense(c, changeValue, time.Value(skillBase), buffEffect);
        }
    }
}
