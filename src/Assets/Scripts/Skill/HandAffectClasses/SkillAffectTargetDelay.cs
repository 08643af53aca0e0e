/*
 * Applies one affect to the skill's target after a configurable delay once the skill spawns, then
 * optionally despawns the skill and spawns its hit effect on the target's mount point or at this
 * object.
 */
using UnityEngine;
using System.Collections;

namespace Game
{
	/// <summary>
	/// 触发伤害发生，回收技能
	/// </summary>
	public class SkillAffectTargetDelay : SkillBaseAssist
	{
        public SkillAffectIndex affectIndex;
        [Tooltip("触发后是否回收技能")]
        public bool despawnAfterAffect = false;
        [Tooltip("打击效果是否位于目标身上，否则位于伤害触发点")]
        public bool hitEffectOnTarget = false;
        [HeavyDutyInspector.HideConditional("hitEffectOnTarget", true)]
        public MountPointType point;

        public float delayTime = 0;
        protected float timer;



        protected virtual void Awake()
        {
            skillBase.doSkillSpawned += skillBase_doSkillSpawned;
        }

      
        protected virtual void skillBase_doSkillSpawned()
        {
            timer = Time.time;
            // With delayTime 0 the coroutine never yields, so the affect, despawn and hit effect
            // all run inside this call.
            StartCoroutine(RealAffect());
        }

        protected IEnumerator RealAffect()
        {
            while (Time.time < timer + delayTime) yield return null;
            
            if (skillBase.skillInfo.target != null) skillBase.Affect(affectIndex, skillBase.skillInfo.target, false);

            if (despawnAfterAffect)
                skillBase.Despawn();

            if (skillBase.hitEffect)
            {
                // Falls back to this object's position when the target is null, even if
                // hitEffectOnTarget is set.
                if (hitEffectOnTarget && skillBase.skillInfo.target != null)
                {
                    Pool.SpawnEffect(skillBase.hitEffect, skillBase.skillInfo.target.characterSkill.mountPointsDic[point].position);
                }
                else
                {
                    Pool.SpawnEffect(skillBase.hitEffect, gameObject.transform.position);
                }
            }
        }
    }
}
