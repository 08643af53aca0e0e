/*
 * Aura version of the max HP change. Affect starts an untimed overlay on each character, shifts
 * that character's current HP, and records the handle. Despawn ends the halo and stops all
 * recorded overlays.
 */
using UnityEngine;

namespace Game
{
    public class SkillBuffMaxHp_Halo : SkillBuffHaloBase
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
            foreach (var keyValuePair in alreadyAffectBuff)
            {
                keyValuePair.Key.buffMaxHp.StopManual(keyValuePair.Value);
            }
        }

        public override void Affect(CharacterCom c)
        {
            // A second Affect on a character already in alreadyAffectBuff is logged as an error.
            // Execution still continues to the Add below.
            if (alreadyAffectBuff.ContainsKey(c.characterBuff))
                DebugLogExtensionMethods.LogError(gameObject, "已经影响过" + c.name);
            float originValue = c.characterHealth.originHPMax;
            float changeValue = pct.Value(skillBase) / 100f * originValue;
            changeValue += value.Value(skillBase);
            if (!add)
            {
                changeValue = -changeValue;
            }
            // pct percent of base max HP plus value. For example, 10% of 800 plus 20 is 100, and
            // it becomes -100 when add is off.
            BuffOverlayInfo overlayInfo = null;
            overlayInfo = c.characterBuff.buffMaxHp.StartManual(changeValue, buffEffect);
            // The HP adjustment here is made once, at Affect. The despawn loop only stops the
            // overlays.
            c.characterHealth.HP += changeValue;
            alreadyAffectBuff.Add(c.characterBuff, overlayInfo);
        }
    }
}
