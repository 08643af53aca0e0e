/*
 * Gives each character hit at affectIndex a timed cure-immunity buff through BuffImmunityCure.
 * Unlike the other immunity components, it shows no HUD label.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Game
{
    public class SkillBuffImmunityCure : SkillBaseAssist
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
            BuffImmunityCure.ImmunityCure(c, time.Value(skillBase), buffEffect);
        }
    }
}
