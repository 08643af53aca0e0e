/*
 * Applies a skill affect to characters found in a sphere around this object when the skill spawns.
 * OnSkillAffect gets the characters of skillInfo.affectUnion within radius, grouped by union, and
 * affectType picks who is hit. Each pick goes through Affect, which also spawns the hit effect.
 * Subclasses call OnSkillAffect on their own timing.
 */
using UnityEngine;
using GameClient;
using System.Collections.Generic;

namespace Game
{
	public class SkillAffectOverlapAlive : SkillBaseAssist 
	{
		public SkillAffectIndex affectIndex;
		public float radius = 2;
		public Vector3 offset;
		[Tooltip("打击效果是否位于目标身上，否则位于伤害触发点")]
		public bool hitEffectOnTarget = false;

		public OverlapAffectType affectType;//判定方式 

		void Awake () 
		{
			skillBase.doSkillSpawned += OnSkillAffect;
		}


		public virtual void OnSkillAffect()
		{
			Dictionary<CharacterUnion, List<CharacterCom>> affectCharacters = CharacterManager.OverlapSphere (transform.position, radius, skillBase.skillInfo.affectUnion);//遍历场景中可以攻击到的目标进行检查

			// Unlisted types hit nobody.
			switch (affectType) 
			{
			case OverlapAffectType.All:
				AffectAll (affectCharacters);
				break;
			case OverlapAffectType.Nearst:
				AffectNearst (affectCharacters);
				break;
			case OverlapAffectType.MaxHP:
				AffectMaxHp (affectCharacters);
				break;
			case OverlapAffectType.LeastHp:
				AffectLeastHp (affectCharacters);
				break;
			case OverlapAffectType.ExceptNearst:
				AffectExceptNearst (affectCharacters);
				break;
			case OverlapAffectType.AttackTargetOrNearst:
				AffectAttackTargetOrNearst( affectCharacters);
				break;
			default: break;
			}
		}

		/// <summary>
		/// Used by every mode except the attack-target branch of AffectAttackTargetOrNearst.
		/// hitEffectOnTarget places the effect at HigherPosition(1.2f) on the target; otherwise it
		/// goes at this object.
		/// </summary>
		void Affect(CharacterCom c)
		{
			skillBase.Affect (affectIndex, c, false);
			if(skillBase.hitEffect)
			{
				if (hitEffectOnTarget) 
				{
					Pool.SpawnEffect(skillBase.hitEffect, c.transform.HigherPosition (1.2f));
				} 
				else 
				{
					Pool.SpawnEffect(skillBase.hitEffect, gameObject.transform.position);
				}
			}
		}

		void AffectAll(Dictionary<CharacterUnion, List<CharacterCom>> affectCharacters)
		{
			foreach (List<CharacterCom> cc in affectCharacters.Values) 
			{
				foreach (CharacterCom c in cc) 
				{
					Affect (c);
				}
			}
		}

		void AffectNearst(Dictionary<CharacterUnion, List<CharacterCom>> affectCharacters)
		{
			CharacterCom target = null;
			float minDis = float.PositiveInfinity;
			foreach (List<CharacterCom> cc in affectCharacters.Values) 
			{
				foreach (CharacterCom c in cc) 
				{
					// Strict less-than keeps the first character found on ties, and an empty
					// overlap leaves target null so nobody is hit.
					float dis = Vector3.Distance (c.transform.position, transform.position);
					if (dis < minDis) 
					{
						minDis = dis;
						target = c;
					}
				}
			}
			if (target != null) 
			{
				Affect (target);
			}
		}


		void AffectExceptNearst(Dictionary<CharacterUnion, List<CharacterCom>> affectCharacters)
		{
			CharacterCom target = null;
			float minDis = float.PositiveInfinity;
			foreach (List<CharacterCom> cc in affectCharacters.Values) 
			{
				foreach (CharacterCom c in cc) 
				{
					float dis = Vector3.Distance (c.transform.position, transform.position);
					if (dis < minDis) 
					{
						minDis = dis;
						target = c;
					}
				}
			}
			// Hits everyone but the nearest, so finding a single character means no hit.
			foreach (List<CharacterCom> cc in affectCharacters.Values) 
			{
				foreach (CharacterCom c in cc) 
				{
					if (c != target) 
					{
						Affect (c);
					}
				}
			}
		}

		void AffectMaxHp(Dictionary<CharacterUnion, List<CharacterCom>> affectCharacters)
		{
			CharacterCom target = null;
			// Starts at 0, so characters with HP 0 or less are never picked; for example, HPs 0
			// and -5 give no target.
			float maxHp = 0;
			foreach (List<CharacterCom> cc in affectCharacters.Values) 
			{
				foreach (CharacterCom c in cc) 
				{
					float hp = c.characterHealth.HP;
					if (hp > maxHp) 
					{
						maxHp = hp;
						target = c;
					}
				}
			}
			if (target != null) 
			{
				Affect (target);
			}
		}

		void AffectLeastHp(Dictionary<CharacterUnion, List<CharacterCom>> affectCharacters)
		{
			CharacterCom target = null;
			// Starts at infinity, so any finite HP qualifies, and ties keep the first character
			// found.
			float maxHp = float.PositiveInfinity;
			foreach (List<CharacterCom> cc in affectCharacters.Values) 
			{
				foreach (CharacterCom c in cc) 
				{
					float hp = c.characterHealth.HP;
					if (hp < maxHp) 
					{
						maxHp = hp;
						target = c;
					}
				}
			}
			if (target != null) 
			{
				Affect (target);
			}
		}

		void AffectAttackTargetOrNearst(Dictionary<CharacterUnion, List<CharacterCom>> affectCharacters)
		{
			// The attack target is used even if it is outside the sphere or the union, and it gets
			// no hit effect.
			CharacterCom target = skillBase.skillInfo.user.characterAttack.attackTarget;
			if (target != null) 
			{
				skillBase.Affect (affectIndex, target, false);
			} 
			else 
			{
				// Without an attack target, this falls back to the nearest overlapped character,
				// as AffectNearst does.
				float minDis = float.PositiveInfinity;
				foreach (List<CharacterCom> cc in affectCharacters.Values) 
				{
					foreach (CharacterCom c in cc) 
					{
						float dis = Vector3.Distance (c.transform.position, transform.position);
						if (dis < minDis) 
						{
							minDis = dis;
							target = c;
						}
					}
				}
				if (target != null) 
				{
					Affect (target);
				}
			}
		}
	}
}
