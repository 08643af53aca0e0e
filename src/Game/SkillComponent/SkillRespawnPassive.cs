/*
 * Grants the skill's user a single revival. On spawn it subscribes to the user's pre-death event;
 * when that fires, it checks a flag in the character state and, if the configured skill slot is
 * usable, sets the flag, restores HP, optionally grants magic and physics immunity, interrupts the
 * current skill, casts that slot and spawns an effect.
 */
using UnityEngine;
using HeavyDutyInspector;

namespace Game
{
    public class SkillRespawnPassive : SkillBaseAssist
    {
        public SkillArg Pct;
        public SkillArg value;

        public int skillAnimationIndex = 2;

        public GameObject subEffect;

        public bool enableImmunityAfterRespawn = true;
        [HideConditional("enableImmunityAfterRespawn", true)]
        public float immunityTime = 4f;

        CharacterCom user;

        void Awake()
        {
            skillBase.doSkillSpawned += skillBase_doSkillSpawned;
        }

        void skillBase_doSkillSpawned()
        {
            user = skillBase.skillInfo.user;

            skillBase.skillInfo.user.characterHealth.doPreDeath += characterHealth_doPreDeath;
        }

        bool characterHealth_doPreDeath()
        {
            // The flag lives in the character state rather than in this component, so any instance
            // of this skill on the same character sees it and revival happens once per character.
            bool alreadyReborn = skillBase.skillInfo.user.characterState.GetCustomValue<bool>("alreadyReborn");
            if (alreadyReborn)
            {
                return false;
            }

            if (skillBase.skillInfo.user.characterSkill.skillSlots[skillAnimationIndex].Useable)
            {
                alreadyReborn = true;

                skillBase.skillInfo.user.characterState.SetCustomValue("alreadyReborn", alreadyReborn);

                //播放一段复活的动画

                float hp = skillBase.skillInfo.user.characterHealth.HPMax * (Pct.Value(skillBase) / 100f);

                // Example: HPMax 2000, Pct 30 and value 100 give 2000 * 0.3 + 100 = 700 HP.
                hp += value.Value(skillBase);

                //无敌附加buff
                if (enableImmunityAfterRespawn)
                {
                    BuffImmunityMagic.ImmunityMagic(user, immunityTime, 100, 0, string.Empty);
                    BuffImmunityPhysics.ImmunityPhysics(user, immunityTime, 100, 0, string.Empty);
                }

                user.characterHealth.HP = hp;//这行代码要写在UseSkill前面
                user.characterSkill.InteruptSkill();
                user.characterSkill.UseSkill(skillAnimationIndex, Vector3.zero, false);

                Pool.SpawnEffect(subEffect, user.transform.position);

                return true;
            }
            return false;
        }
    }
}
