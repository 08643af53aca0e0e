/*
 * Despawns the owning skill a fixed number of seconds after the object is enabled, optionally
 * spawning the skill's hit effect at this position first; subclasses reuse the timer and
 * DoDespawn.
 */
using UnityEngine;
using HeavyDutyInspector;

namespace Game
{
    public class SkillAutoDespawn : SkillBaseAssist
    {
        public float time = 1f;
        public bool despawnWithHitEffect = false;

        protected float timer = 0;

        private void OnEnable()
        {
            timer = 0;
        }

        void Update()
        {
            timer += Time.deltaTime;
            if (timer >= time)
            {
                DoDespawn();
            }
        }

        protected void DoDespawn()
        {
            // The timer is never reset, so calls can repeat; on an inactive object this returns
            // before any effect or despawn.
            if (!gameObject.activeSelf) return;

            if (despawnWithHitEffect && skillBase.hitEffect != null)
            {
                Pool.SpawnEffect(skillBase.hitEffect, transform.position);
            }

            skillBase.Despawn();
        }
    }
}
