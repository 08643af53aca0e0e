/*
 * Changes a hit character's attack speed for a timed duration when the skill fires the configured
 * affect index. The amount is a percentage of base attack speed plus a flat value, and reductions
 * are skipped for control-immune characters.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 攻击速度提升
    /// </summary>
    public class SkillBuffAttackSpeed : SkillBaseAssist
    {
      

        public SkillAffectIndex affectIndex;
        public SkillArg time;
        public bool add;
        public SkillArg pct;
        public SkillArg value;
        
        [CheckResourceAttr]
        public string buffEffect;

        void Awake()
        {
            skillBase.doSkillAffectDic[affectIndex] += HandleOnSkillAffect;
        }

        void HandleOnSkillAffect(CharacterCom c)
        {
            float originValue = (float)(c.characterAttack.originAttackSpeed);
            float deltaV = pct.Value(skillBase) / 100 * originValue;
            deltaV += value.Value(skillBase);
            if (add)
            {
                HUDText.SpawnBuff(c, "攻速提升");
            }
            else
            {
                // Only reductions check control immunity; increases are applied regardless.
                if (c.characterBuff.BuffImmunityControl.isAffect)
                {
                    c.Log("[buff]这个角色由于免疫控制，不被减攻速");
                    return;
                }
                deltaV = -deltaV;
                HUDText.SpawnDeBuff(c,"攻速下降");
            }
            // The duration comes from time, and the delta is already signed.
            BuffAttackSpeed.ChangeAttackSpeed(c, time.Value(skillBase), deltaV,buffEffect);
        }
    }
}
