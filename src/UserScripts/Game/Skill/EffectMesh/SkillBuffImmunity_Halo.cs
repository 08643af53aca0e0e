/*
 * Aura version of the immunity buff. On spawn, the base class's halo logic starts. Affect
 * overrides the base hook and applies a timed magic or physical immunity. On despawn, the halo is
 * ended, and every handle in alreadyAffectBuff is stopped on the immunity buff that immunityMagic
 * selects.
 */
using UnityEngine;

namespace Game
{
    public class SkillBuffImmunity_Halo : SkillBuffHaloBase
    {
        [RenameAttr("免疫魔法")]
        public bool immunityMagic;

        [CheckResourceAttr("")]
        public string buffEffect;

        public SkillArg time;

        public SkillArg immunityLevel;

        public SkillArg ReduceDamage;

        private void Awake()
        {
            skillBase.doSkillSpawned += skillBase_doSkillSpawned;
            skillBase.doSkillDespawn += OnSkillDespawn;
        }

        private void OnSkillDespawn()
        {
            OnHaloDespawn();
            if (immunityMagic)
            {
                // Each entry pairs a character's buff container with the overlay handle from an
                // earlier StartManual. StopManual uses that handle to remove just that overlay.
                foreach (var keyValuePair in alreadyAffectBuff)
                {
                    keyValuePair.Key.buffImmunityMagic.StopManual(keyValuePair.Value);
                }
            }
            else
            {
                foreach (var keyValuePair in alreadyAffectBuff)
                {
                    keyValuePair.Key.buffImmunityPhysics.StopManual(keyValuePair.Value);
                }
            }
        }

        private void skillBase_doSkillSpawned()
        {
            OnHaloSpawned();
        }

        /// <summary>
        /// The buff gets a duration from time, like the single-target component, so it also expires
        /// on its own.
        /// </summary>
        public override void Affect(CharacterCom c)
        {
            if (immunityMagic)
            {
                BuffImmunityMagic.ImmunityMagic(c, time.Value(skillBase), immunityLevel.Value(skillBase), ReduceDamage.Value(skillBase), buffEffect);
            }
            else
            {
                BuffImmunityPhysics.ImmunityPhysics(c, time.Value(skillBase), immunityLevel.Value(skillBase), ReduceDamage.Value(skillBase), buffEffect);
            }
        }
    }
}
