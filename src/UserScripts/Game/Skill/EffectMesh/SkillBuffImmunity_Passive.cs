/*
 * Keeps a magic or physical immunity on the skill's owner for as long as the skill exists. Spawn
 * starts an untimed manual buff and stores its handle. Despawn passes that handle back to
 * StopManual, so spawn must happen before despawn.
 */
using UnityEngine;

namespace Game
{
    public class SkillBuffImmunity_Passive : SkillBaseAssist
    {
        public bool immunityMagic;

        public SkillArg immunityLevel;

        public SkillArg ReduceDamage;

        [CheckResourceAttr("")]
        public string buffEffect;

        /// <summary>
        /// Holds the handle from the latest spawn. A second spawn without a despawn in between
        /// overwrites it, and the earlier overlay can then no longer be stopped here.
        /// </summary>
        private BuffOverlayInfo buffOverlayInfo;

        private void Awake()
        {
            skillBase.doSkillSpawned += SkillBaseOnDoSkillSpawned;
            skillBase.doSkillDespawn += SkillBaseOnDoSkillDespawn;
        }

        private void SkillBaseOnDoSkillDespawn()
        {
            // The buff to stop is chosen by the current value of immunityMagic. If the flag
            // changes between spawn and despawn, the handle is passed to the other buff.
            CharacterCom owner = skillBase.skillInfo.user;
            if (immunityMagic)
            {
                owner.characterBuff.buffImmunityMagic.StopManual(buffOverlayInfo);
            }
            else
            {
                owner.characterBuff.buffImmunityPhysics.StopManual(buffOverlayInfo);
            }
        }

        private void SkillBaseOnDoSkillSpawned()
        {
            CharacterCom owner = skillBase.skillInfo.user;
            if (immunityMagic)
            {
                // No duration is passed, so the overlay stays until the despawn handler stops it.
                // A level of 100 or more selects the full-immunity label.
                buffOverlayInfo = owner.characterBuff.buffImmunityMagic.StartManual(immunityLevel.Value(skillBase), buffEffect, ReduceDamage.Value(skillBase));
                if (immunityLevel.Value(skillBase) >= 100f)
                    HUDText.SpawnBuff(owner, "魔法免疫");
                else
                    HUDText.SpawnBuff(owner, "魔法减伤");
            }
            else
            {
                buffOverlayInfo = owner.characterBuff.buffImmunityPhysics.StartManual(immunityLevel.Value(skillBase), buffEffect, ReduceDamage.Value(skillBase));
                if (immunityLevel.Value(skillBase) >= 100f)
                    HUDText.SpawnBuff(owner, "物理免疫");
                else
                    HUDText.SpawnBuff(owner, "物理减伤");
            }
        }
    }
}
