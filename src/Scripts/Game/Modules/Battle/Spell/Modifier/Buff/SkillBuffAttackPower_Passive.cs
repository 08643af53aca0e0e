/*
 * Gives the skill's user a lasting attack power change while the skill exists. On spawn it takes a
 * percentage of the user's base magic or physical power plus a flat value, shows a buff or debuff
 * HUD text, and starts a manual buff whose handle is kept in buffOverlayInfo. On despawn it stops
 * that handle on the same stat.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 攻击力增加buff
    /// </summary>
    public class SkillBuffAttackPower_Passive : SkillBaseAssist
    {
        public bool isMagic;
        public bool add;
        public SkillArg pct;
        public SkillArg value;

        [CheckResourceAttr]
        public string buffEffect;

        /// <summary>
        /// Handle returned by StartManual; the despawn handler needs it to remove exactly this
        /// overlay.
        /// </summary>
        private BuffOverlayInfo buffOverlayInfo;
        void Awake()
        {
            skillBase.doSkillSpawned += skillBase_doSkillSpawned;
            skillBase.doSkillDespawn += skillBase_doSkillDespawn;
        }

        void skillBase_doSkillSpawned()
        {
            var user = skillBase.skillInfo.user;
            float originAttack = isMagic ? user.characterAttack.originMagicPower : user.characterAttack.originPhysicsPower;
            // Example: pct 10 on an origin of 200 gives 20, plus value 8 gives 28, or -28 when add
            // is false.
            float deltav = pct.Value(skillBase) / 100 * originAttack;
            deltav += value.Value(skillBase);

            if (!add)
            {
                deltav = -deltav;
                HUDText.SpawnDeBuff(user, "攻击下降");
            }
            else
            {
                HUDText.SpawnBuff(user, "攻击提升");
            }

            if (isMagic)
            {
                buffOverlayInfo = user.characterBuff.buffMaigcPower.StartManual(deltav, buffEffect);
            }
            else
            {
                buffOverlayInfo = user.characterBuff.buffPhysicsPower.StartManual(deltav, buffEffect);
            }

        }

        // 技能销毁时
        void skillBase_doSkillDespawn()
        {
            if (isMagic)
            {
                skillBase.skillInfo.user.characterBuff.buffMaigcPower.StopManual(buffOverlayInfo);
            }
            else
            {
                skillBase.skillInfo.user.characterBuff.buffPhysicsPower.StopManual(buffOverlayInfo);
            }
        }
    }
}
