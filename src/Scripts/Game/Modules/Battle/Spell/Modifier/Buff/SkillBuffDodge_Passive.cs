/*
 * Keeps a dodge change on the skill's user from skill spawn to despawn. Spawn starts a manual
 * dodge buff sized as a percentage of base dodge plus a flat value, and despawn stops it through
 * the saved handle.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 闪避增加buff
    /// </summary>
    public class SkillBuffDodge_Passive : SkillBaseAssist
    {
     
        public bool add;
        public SkillArg pct;
        public SkillArg value;

        [CheckResourceAttr]
        public string buffEffect;

        private BuffOverlayInfo buffOverlayInfo;
        void Awake()
        {
            skillBase.doSkillSpawned += skillBase_doSkillSpawned;
            skillBase.doSkillDespawn += skillBase_doSkillDespawn;
        }

        void skillBase_doSkillSpawned()
        {
            CharacterCom user = skillBase.skillInfo.user;
            float originValue = user.characterHealth.originDodge;
            // Example: pct 30 of a base dodge of 20 gives 6, plus value 4 gives 10, or -10 when
            // add is false.
            float deltaV = pct.Value(skillBase) / 100 * originValue;
            deltaV += value.Value(skillBase);
            if (!add)
            {
                deltaV = -deltaV;
            }

            buffOverlayInfo = user.characterBuff.buffDodge.StartManual(deltaV, buffEffect);
        }

        void skillBase_doSkillDespawn()
        {
            skillBase.skillInfo.user.characterBuff.buffDodge.StopManual(buffOverlayInfo);
        }
    }
}
