/*
 * Stuns each character hit through affectIndex for faintTime unless the character is immune to
 * control. When enableLevelControl is on, GameFormula.CalcControlSkillHit decides success from the
 * caster's control level and hit rate. When it is off, the stun lands on every non-immune target.
 * faintType only chooses which debuff HUD text appears; both kinds apply the same BuffFaint.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 击晕Buff
    /// </summary>
    public class SkillBuffFaint : SkillBaseAssist
    {
        public enum FaintType
        {
            Faint,//晕眩
            Palsy,//麻痹
        }
        public SkillAffectIndex affectIndex;
        public SkillArg faintTime;
        [CheckResourceAttr]
        public string buffEffect;
        public bool enableLevelControl = true;
        /// <summary>
        /// 施法者控制等级
        /// </summary>
        public SkillArg hitLevel;
        /// <summary>
        /// 施放技能命中率
        /// </summary>
        public SkillArg hitRate;
        public FaintType faintType = FaintType.Faint;
        void Awake()
        {
            skillBase.doSkillAffectDic[affectIndex] += HandleOnSkillAffect;
        }

        void HandleOnSkillAffect(CharacterCom c)
        {
            // Immunity is checked first, so immune targets return before any hit calculation.
            if (c.characterBuff.BuffImmunityControl.isAffect)
            {
                c.Log("[buff]这个角色由于免疫控制，不被击晕");
                return;
            }
            bool isSuccess = true;
            if (enableLevelControl)
            {
                isSuccess = GameFormula.CalcControlSkillHit(c, hitLevel.Value(skillBase), hitRate.Value(skillBase));
            }
            if (isSuccess)
            {
                BuffFaint.Faint(c, faintTime.Value(skillBase), buffEffect);
                // The HUD text follows the stun and appears only on success.
                switch (faintType)
                {
                    case FaintType.Faint:
                        HUDText.SpawnDeBuff(c, "晕眩");
                        break;
                    case FaintType.Palsy:
                        HUDText.SpawnDeBuff(c, "麻痹");
                        break;
                }
            }
        }
    }
}
