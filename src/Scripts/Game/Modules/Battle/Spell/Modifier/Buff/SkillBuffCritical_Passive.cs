/*
 * Holds a critical change on the skill's user for the skill's lifetime instead of for a timed
 * duration. On spawn it takes a percentage of the user's base magic or physical critical plus a
 * flat value, negates it when add is false, and starts a manual buff. On despawn it stops that
 * buff through the handle saved in buffOverlayInfo. Unlike the timed variant, it shows no HUD
 * text.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 物爆/魔爆 增加buff(被动)
    /// </summary>
    public class SkillBuffCritical_Passive : SkillBaseAssist
    {
       

        public bool add;
        public SkillArg pct;
        public SkillArg value;

        public bool isMagic;

        [CheckResourceAttr]
        public string buffEffect;

        /// <summary>
        /// Set on spawn and read on despawn, so each spawn needs its despawn before a later spawn
        /// overwrites the handle.
        /// </summary>
        private BuffOverlayInfo buffOverlayInfo;
        void Awake()
        {
            skillBase.doSkillSpawned += skillBase_doSkillSpawned;
            skillBase.doSkillDespawn += skillBase_doSkillDespawn;
        }

        void skillBase_doSkillSpawned()
        {
            CharacterCom user = skillBase.skillInfo.user;
            float originValue = isMagic ? user.characterAttack.originMagicCritical : user.characterAttack.originPhysicsCritical;
            float deltaV = pct.Value(skillBase) / 100 * originValue;
            deltaV += value.Value(skillBase);
            if (!add)
            {
                deltaV = -deltaV;
            }

            if (isMagic)
            {
                buffOverlayInfo = user.characterBuff.buffMagicCritical.StartManual(deltaV, buffEffect);
            }
            else
            {
                buffOverlayInfo = user.characterBuff.buffPhysicsCritical.StartManual(deltaV, buffEffect);
            }
        }

        void skillBase_doSkillDespawn()
        {
            if (isMagic)
            {
                skillBase.skillInfo.user.characterBuff.buffMagicCritical.StopManual(buffOverlayInfo);
            }
            else
            {
                skillBase.skillInfo.user.characterBuff.buffPhysicsCritical.StopManual(buffOverlayInfo);
            }
        }
    }
}
