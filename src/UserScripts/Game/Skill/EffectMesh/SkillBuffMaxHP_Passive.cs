/*
 * Raises or lowers the skill owner's max HP from spawn to despawn. It uses an untimed manual
 * overlay whose handle is kept for StopManual.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Game
{
    public class SkillBuffMaxHP_Passive : SkillBaseAssist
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
            float originValue = owner.characterHealth.originHPMax;
            // For example, pct 10 with a base max HP of 1000 and value 50 gives 150. With add off,
            // the result is -150.
            float changeValue = pct.Value(skillBase) / 100f * originValue;
            changeValue += value.Value(skillBase);
            if (!add)
            {
                changeValue = -changeValue;
            }

            buffOverlayInfo = owner.characterBuff.buffMaxHp.StartManual(changeValue, buffEffect);
            // Current HP moves by the same amount, so a +150 buff also heals 150 and a -150 buff
            // removes 150.
            owner.characterHealth.HP += changeValue;
        }

        private void skillBase_doSkillDespawn()
        {
            // Only the overlay is stopped. Nothing here reverses the HP adjustment made at spawn.
            skillBase.skillInfo.user.characterBuff.buffMaxHp.StopManual(buffOverlayInfo);
        }
    }
}
