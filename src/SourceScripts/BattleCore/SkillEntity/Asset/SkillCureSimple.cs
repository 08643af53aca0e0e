/*
 * Heals each character reached by the chosen affect event. GameFormula.CalcCure works out the
 * amount from the skill user, the magic earning, the power argument, the target and the skill's
 * magic flag. The target's health then receives the heal, with the user's health passed as the
 * source.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 基础治疗 
    /// </summary>
    [AddComponentMenu ("sgl/Skill/Cure Simple(治疗)")]
    public class SkillCureSimple: SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;
        public int separate = 1;
        public SkillArg power;

        public SkillCureSimple()
        {

        }
        void Awake ()
        {
            skillBase.doSkillAffectDic[affectIndex] += HandledoSkillAffect;
        }
        void HandledoSkillAffect (CharacterCom character)
        {
            Cure (character);
        }
        void Cure (CharacterCom c)
        {
            float affectValue = GameFormula.CalcCure (skillBase.skillInfo.user, skillBase.skillInfo.magicEarning,
                power.Value (skillBase),
                c, skillBase.skillInfo.isMagicDamage);
            c.characterHealth.Cure (affectValue, skillBase.skillInfo.user.characterHealth);
        }
    }
}
