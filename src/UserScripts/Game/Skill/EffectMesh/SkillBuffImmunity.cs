/*
 * Gives each character hit at affectIndex a timed magic or physical immunity, chosen by
 * immunityMagic, and then shows a floating buff label. Awake subscribes the handler to skillBase's
 * affect event for that index, so skillBase must be assigned before Awake runs.
 */
using UnityEngine;

namespace Game
{
    public class SkillBuffImmunity : SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;

        public bool immunityMagic;

        public SkillArg time;

        public SkillArg immunityLevel;

        public SkillArg ReduceDamage;

        [CheckResourceAttr("")]
        public string buffEffect;

        private void Awake()
        {
            skillBase.doSkillAffectDic[affectIndex] += OnSkillAffect;
        }

        private void OnSkillAffect(CharacterCom character)
        {
            if (immunityMagic)
            {
                BuffImmunityMagic.ImmunityMagic(character, time.Value(skillBase), immunityLevel.Value(skillBase), ReduceDamage.Value(skillBase), buffEffect);
                // An immunityLevel of 100 or more shows the full-immunity label, and anything
                // lower, such as 60, shows the damage-reduction label. The level is read again
                // here, after it was already passed to the buff.
                if (immunityLevel.Value(skillBase) >= 100f)
                    HUDText.SpawnBuff(character, "魔法免疫");
                else
                    HUDText.SpawnBuff(character, "魔法减伤");
            }
            else
            {
                BuffImmunityPhysics.ImmunityPhysics(character, time.Value(skillBase), immunityLevel.Value(skillBase), ReduceDamage.Value(skillBase), buffEffect);
                // This is the physical branch. It uses the same 100 threshold to choose between
                // its two labels.
                if (immunityLevel.Value(skillBase) >= 100f)
                    HUDText.SpawnBuff(character, "物理免疫");
                else
                    HUDText.SpawnBuff(character, "物理减伤");
            }
        }
    }
}
