/*
 * Changes the move speed of each character hit at acceptIndex for a set time. The change is pct
 * percent of base move speed plus value, and a speed label is shown. A slow is skipped entirely on
 * characters whose control immunity is active.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Game
{
    public class SkillBuffMoveSpeed : SkillBaseAssist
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
            skillBase.doSkillAffectDic[acceptAffectIndex] += OnSkillAffect;
        }

        private void OnSkillAffect(CharacterCom c)
        {
            float originValue = c.characterControl.originMoveSpeed;
            // For example, pct 30 on a base speed of 5 with value 0 gives 1.5. With add off, that
            // becomes a slow of -1.5.
            float changeValue = pct.Value(skillBase) / 100f * originValue;
            changeValue += value.Value(skillBase);
            if (!add)
            {
                // Only the slow path checks control immunity. The return comes before the
                // negation, label and buff, so an immune character gets nothing from this hit.
                if (c.characterBuff.BuffImmunityControl.isAffect)
                {
                    DebugLogExtensionMethods.Log(c, "[buff]这个角色由于免疫控制，不被减移速");
                    return;
                }
                changeValue = -changeValue;
                HUDText.SpawnDeBuff(c, "移速下降");
            }
            else
            {
                HUDText.SpawnBuff(c, "移速提升");
            }

            // The timed buff is applied for both speed-ups and slows that pass the immunity check.
            BuffMoveSpeed.ChangeMoveSpeed(c, time.Value(skillBase), changeValue, buffEffect);
        }
    }
}
