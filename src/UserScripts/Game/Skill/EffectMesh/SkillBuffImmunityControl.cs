/*
 * Gives each character hit at affectIndex a timed immunity to control effects, using time from
 * skillBase, and shows a buff label on that character.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Game
{
    public class SkillBuffImmunityControl : SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;

        public SkillArg time;

        [CheckResourceAttr("")]
        public string buffEffect;

        private void Awake()
        {
            skillBase.doSkillAffectDic[affectIndex] += HandleOnSkillAffect;
        }

        private void HandleOnSkillAffect(CharacterCom c)
        {
            BuffImmunityControl.ImmunityControl(c, time.Value(skillBase), buffEffect);
            HUDText.SpawnBuff(c, "免疫控制");
        }
    }
}
