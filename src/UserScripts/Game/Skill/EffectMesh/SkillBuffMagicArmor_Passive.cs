/*
 * Keeps a magic armor change on the skill's owner from spawn to despawn. The amount is pct percent
 * of the owner's base magic armor plus value, negated when add is off.
 */
using UnityEngine;

namespace Game
{
    public class SkillBuffMagicArmor_Passive : SkillBaseAssist
    {
        public bool add;

        public SkillArg pct;

        public SkillArg value;

        [CheckResourceAttr("")]
        public string buffEffect;

        private BuffOverlayInfo buffOverlayInfo;

        private void Awake()
        {
            skillBase.doSkillSpawned += skillBase_doSkillSpawned;
            skillBase.doSkillDespawn += skillBase_doSkillDespawn;
        }

        private void skillBase_doSkillSpawned()
        {
            CharacterCom owner = skillBase.skillInfo.user;
            // The base value is read once at spawn, so later changes to originMagicArmor do not
            // change this overlay.
            float originValue = owner.characterHealth.originMagicArmor;
            float changeValue = pct.Value(skillBase) / 100f * originValue;
            changeValue += value.Value(skillBase);
            if (!add)
            {
                changeValue = -changeValue;
            }

            buffOverlayInfo = owner.characterBuff.buffChangeMagicDefense.StartManual(changeValue, buffEffect);
        }

        private void skillBase_doSkillDespawn()
        {
            // This relies on the handle saved at spawn.
            skillBase.skillInfo.user.characterBuff.buffChangeMagicDefense.StopManual(buffOverlayInfo);
        }
    }
}
