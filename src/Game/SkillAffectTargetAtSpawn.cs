/*
 * On each skill spawn, applies the chosen affect to the skill's target, optionally despawns the
 * skill, then spawns the hit effect.
 */
using UnityEngine;
using GameClient;

namespace Game
{
	public class SkillAffectTargetAtSpawn : SkillBaseAssist 
	{
		public SkillAffectIndex affectIndex;
		[Tooltip("触发后是否回收技能")]
		public bool despawnAfterAffect = true;
		[Tooltip("打击效果是否位于目标身上，否则位于伤害触发点")]
		public bool hitEffectOnTarget = false;
		void Awake () 
		{
			skillBase.doSkillSpawned += skillBase_doSkillSpawned;
		}

		void skillBase_doSkillSpawned ()
		{
			skillBase.Affect (affectIndex, skillBase.skillInfo.target, false);
			if (despawnAfterAffect) 
			{
				skillBase.Despawn ();
			}
			if (skillBase.hitEffect) 
			{
				// On the target it uses HigherPosition(1.2f); otherwise it uses this object's
				// position.
				if (hitEffectOnTarget) 
				{
					Pool.SpawnEffect (skillBase.hitEffect, skillBase.skillInfo.target.transform.HigherPosition (1.2f));
				} 
				else 
				{
					Pool.SpawnEffect (skillBase.hitEffect, gameObject.transform.position);
				}
			}
		}
	}
}
