/*
 * Counts frame time while the object is enabled and despawns the owning skill once the time
 * argument, evaluated for that skill, is reached, optionally spawning its hit effect first.
 */
using UnityEngine;
using HeavyDutyInspector;

namespace Game
{
    public class SkillAutoDespawnBySkillArgsTime : SkillBaseAssist
    {
        //以skillArgs为过期时间的

        public SkillArg time;
        public bool despawnWithHitEffect = false;

        float timer = 0;

        private void OnEnable()
        {
            timer = 0;
        }

        void Update()
        {
            timer += Time.deltaTime;
            // The threshold is evaluated again every frame rather than once on enable.
            if (timer >= time.Value(skillBase))
            {
                timer = 0;

                if (despawnWithHitEffect && skillBase.hitEffect != null)
                {
                    Pool.SpawnEffect(skillBase.hitEffect, transform.position);
                }

                skillBase.Despawn();
            }
        }

    }
}
