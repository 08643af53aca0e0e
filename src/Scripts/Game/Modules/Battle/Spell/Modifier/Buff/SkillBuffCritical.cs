/*
 * Applies a timed change to magic or physical critical on each character hit through
 * acceptAffectIndex. The delta is a percentage of the matching base critical plus a flat value,
 * negated when add is false. A HUD text for the matching stat and direction is shown, then the
 * matching Buff class applies the change for the time argument.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 物爆/魔爆 增加buff
    /// </summary>
    public class SkillBuffCritical : SkillBaseAssist
    {
        public SkillAffectIndex acceptAffectIndex;
        public SkillArg time;
        public bool add;
        public SkillArg pct;
        public SkillArg value;

        public bool isMagic;

        [CheckResourceAttr]
        public string buffEffect;
        void Awake()
        {
            skillBase.doSkillAffectDic[acceptAffectIndex] += HandleOnSkillAffect;
        }

        void HandleOnSkillAffect(CharacterCom c)
        {
            float originValue = isMagic ? c.characterAttack.originMagicCritical : c.characterAttack.originPhysicsCritical;
            // Example: pct 50 of a base of 10 gives 5, plus value 2 gives 7.
            float deltaV = pct.Value(skillBase) / 100 * originValue;
            deltaV += value.Value(skillBase);
            if (!add)
            {
                deltaV = -deltaV;
                if (isMagic)
                {
                    HUDText.SpawnDeBuff(c, "魔爆下降");
                }
                else
                {
                    HUDText.SpawnDeBuff(c, "物爆下降");
                }
            }
            else
            {
                if (isMagic)
                {
                    HUDText.SpawnBuff(c, "魔爆提升");
                }
                else
                {
                    HUDText.SpawnBuff(c, "物爆提升");
                }
            }

            // isMagic picks both the base value above and the buff class here, so within this
            // method the two match.
            if (isMagic)
            {
                BuffMagicCritical.ChangeMagicCritical(c, time.Value(skillBase), deltaV, buffEffect);
            }
            else
            {
                BuffPhysicsCritical.ChangePhysicsCritical(c, time.Value(skillBase), deltaV, buffEffect);
            }
        }
    }
}
