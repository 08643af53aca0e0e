/*
 * Despawns the skill when it reports touching a wall, optionally with its hit effect, but ignores
 * wall contacts in the first 0.08 seconds after the object is enabled.
 */
using UnityEngine;
using HeavyDutyInspector;

namespace Game
{
    public class SkillDespawnWhenHitWall : SkillBaseAssist
    {
        [Comment("当技能触发到墙时，自动回收")]
        public bool despawnWithEffect = false;

        float timer;

        private void Awake()
        {
            skillBase.doSkillTriggerWall += HandleOnSkillTriggerWall;
        }

        private void OnEnable()
        {
            timer = 0;
        }

        private void Update()
        {
            timer += Time.deltaTime;
        }

        void HandleOnSkillTriggerWall()
        {
            // Example: a contact reported 0.05 s after enabling is ignored and the skill keeps
            // going; a contact at 0.1 s despawns it.
            if (timer > 0.08f)
            {
                if (despawnWithEffect && skillBase.hitEffect != null)
                {
                    Pool.SpawnEffect(skillBase.hitEffect, transform.position);
                }

                skillBase.Despawn();
            }

        }
    }
}
