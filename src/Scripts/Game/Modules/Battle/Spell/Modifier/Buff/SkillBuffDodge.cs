/*
 * Applies a timed dodge change to each character hit through acceptAffectIndex, computed as a
 * percentage of base dodge plus a flat value, with a buff or debuff HUD text chosen by direction.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 闪避增加buff
    /// </summary>
    public class SkillBuffDodge : SkillBaseAssist
    {
        public SkillAffectIndex acceptAffectIndex;
        public SkillArg time;
        public bool add;
        public SkillArg pct;
        public SkillArg value;
        [CheckResourceAttr]
        public string buffEffect;
        void Awake()
        {
            skillBase.doSkillAffectDic[acceptAffectIndex] += HandleOnSkillAffect;
        }

        void HandleOnSkillAffect(CharacterCom c)
        {
            // Unlike attack speed reductions, dodge reductions have no control-immunity check.
            float originValue = (float)(c.characterHealth.originDodge);
            float deltaV = pct.Value(skillBase) / 100 * originValue;
            deltaV += value.Value(skillBase);
            if (!add)
            {
                deltaV = -deltaV;
                HUDText.SpawnDeBuff(c, "闪避下降");
            }
            else
            {
                HUDText.SpawnBuff(c, "闪避提升");
            }

            BuffDodge.ChangeDodge(c, time.Value(skillBase), deltaV, buffEffect);
        }
    }
}
