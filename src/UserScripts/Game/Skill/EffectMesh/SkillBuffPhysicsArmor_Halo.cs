/*
 * Aura version of the physical armor change. Spawn starts the halo. Affect starts an untimed
 * overlay on each character and records its handle. Despawn ends the halo and stops every recorded
 * overlay.
 */
using UnityEngine;

namespace Game
{
    public class SkillBuffPhysicsArmor_Halo : SkillBuffHaloBase
    {
        public bool add;

        public SkillArg pct;

        public SkillArg value;

        [CheckResourceAttr("")]
        public string buffEffect;

        private void Awake()
        {
            skillBase.doSkillSpawned += skillBase_doSkillSpawned;
            skillBase.doSkillDespawn += OnSkillDespawn;
        }

        private void skillBase_doSkillSpawned()
        {
            OnHaloSpawned();
        }

        private void OnSkillDespawn()
        {
            OnHaloDespawn();
            // Each handle is stopped on the buff container it was recorded with. Characters that
            // were never affected have no entry here.
            foreach (var keyValuePair in alreadyAffectBuff)
            {
                keyValuePair.Key.buffChangePhysicsDefense.StopManual(keyValuePair.Value);
            }
        }

        public override void Affect(CharacterCom c)
        {
            // The base armor is read when Affect runs. A character affected later may therefore
            // receive a different amount than one affected earlier.
            float originValue = c.characterHealth.originPhysicsArmor;
            float changeValue = pct.Value(skillBase) / 100f * originValue;
            changeValue += value.Value(skillBase);
            if (!add)
            {
                changeValue = -changeValue;
            }
            // No duration is passed. The overlay stays until OnSkillDespawn stops it using the
            // recorded handle.
            BuffOverlayInfo overlayInfo = c.characterBuff.buffChangePhysicsDefense.StartManual(changeValue, buffEffect);
            alreadyAffectBuff.Add(c.characterBuff, overlayInfo);
        }
    }
}
