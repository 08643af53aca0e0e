/*
 * A pooled skill object. SpawnSkill takes an instance from the pool, sets which union it affects,
 * raises the pre-spawn event, places it through SetSkill and then raises the spawned event.
 * OnTriggerEnter records each rigidbody once per activation and passes characters of the affected
 * union, or walls, to the subscribed handlers. Helper components register handlers per index in
 * doSkillAffectDic, and Affect rolls hit or miss once per enemy before calling one. Despawn hands
 * off to SkillFadeOut or returns the object to the pool at once, and OnEnable resets the
 * per-activation state when the object is reused.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
	public sealed class SkillBase : MonoBehaviour
	{
		public delegate void OnSkillPreSpawned(SkillInfo skillInfo);

		public delegate void OnSkillSpawned();

		public delegate void OnSkillDespawn();

		public delegate void OnSkillTriggerCharacter(CharacterCom c);

		public delegate void OnSkillTriggerWall();

		public delegate void OnSkillAffect(CharacterCom character);

		[SerializeField]
		[Tooltip("技能出生点设置")]
		private SkillSpawnInfo skillSpawnInfo;

		[Tooltip("魔法阵设置")]
		public SkillRuneInfo runeInfo;

		public bool needPreload;

		[Tooltip("击中后将出现的效果")]
		public GameObject hitEffect;

		[Tooltip("技能聚气效果")]
		public GameObject gatherEffect;

		public MountPointType gatherMPType;

		[Tooltip("技能出生音效")]
		public AudioClip skillAudio;

		public bool PlayAudioOnPrepare;

		[Tooltip("技能施法距离,超过施法距离，角色可能会移动过去释放技能")]
		public float useDistance = 10f;

		public MountPointType mpType;

		public AffectUnionType affectUnionType = AffectUnionType.None;

		public SkillFadeOut skillFadeOut;

		public SkillBase shareRigidBody;

		public SkillPreWarmBase[] Prewarms;

		/// <summary>
		/// Caches each character's hit or miss roll for the current activation, so repeated Affect
		/// calls on the same character reuse the first result; cleared in OnEnable.
		/// </summary>
		public Dictionary<CharacterCom, MissState> missStateDic = new Dictionary<CharacterCom, MissState>();

		public event OnSkillPreSpawned doSkillPreSpawned;

		public event OnSkillSpawned doSkillSpawned;

		public event OnSkillDespawn doSkillDespawn;

		public event OnSkillTriggerCharacter doSkillTriggerCharacter;

		public event OnSkillTriggerWall doSkillTriggerWall;

		public SkillInfo skillInfo;

		[System.NonSerialized]
		public BetterList<Rigidbody> rigidbodyIgnored;

		public Dictionary<SkillAffectIndex, OnSkillAffect> doSkillAffectDic;

		/// <summary>
		/// True from OnEnable until Despawn; while false, OnTriggerEnter returns at once, so a
		/// fading skill hits nothing.
		/// </summary>
		private bool effective;

		private void Awake()
		{
			doSkillAffectDic = new Dictionary<SkillAffectIndex, OnSkillAffect>();
			// Pre-fills keys 0 to 5 with null so the indexer in Affect and the += in helper
			// components find an existing key; any other index throws KeyNotFoundException.
			for (int i = 0; i < 6; i++)
			{
				doSkillAffectDic.Add((SkillAffectIndex)i, null);
			}
			rigidbodyIgnored = new BetterList<Rigidbody>();
		}

		private void OnEnable()
		{
			effective = true;
			missStateDic.Clear();
			rigidbodyIgnored.Clear();
		}

		/// <summary>
		/// Picks the position by skillSpawnInfo.pos. The User and Target cases lift the point 1.2
		/// units with HigherPosition, Target falls back to Vector3.zero when the target is missing
		/// or dead, and LookAtTarget is only meaningful for rotation.
		/// </summary>
		public Vector3 GetSpawnPos(SkillInfo skillInfo)
		{
			switch (skillSpawnInfo.pos)
			{
			case SkillSpawnType.User:
				return skillInfo.user.transform.HigherPosition(1.2f);
			case SkillSpawnType.Target:
				if (skillInfo.target != null && skillInfo.target.characterHealth.isAlive)
				{
					return skillInfo.target.transform.HigherPosition(1.2f);
				}
				return Vector3.zero;
			case SkillSpawnType.MountPoint:
				return skillInfo.skillMountPoint.position;
			case SkillSpawnType.BuildIn:
				return skillInfo.position;
			case SkillSpawnType.LookAtTarget:
				gameObject.LogError("SkillSpawnType.LookAtTarget  can not used at position,please check");
				return Vector3.zero;
			default:
				return Vector3.zero;
			}
		}

		/// <summary>
		/// Target and LookAtTarget need a non-null target. LookAtTarget aims from pos toward the
		/// point 1.2 units above the target.
		/// </summary>
		public Quaternion GetSpawnRot(SkillInfo skillInfo, Vector3 pos)
		{
			switch (skillSpawnInfo.rot)
			{
			case SkillSpawnType.User:
				return skillInfo.user.transform.rotation;
			case SkillSpawnType.Target:
				return skillInfo.target.transform.rotation;
			case SkillSpawnType.MountPoint:
				return skillInfo.skillMountPoint.rotation;
			case SkillSpawnType.BuildIn:
				return skillInfo.rotation;
			case SkillSpawnType.LookAtTarget:
				return Quaternion.LookRotation(skillInfo.target.transform.HigherPosition(1.2f) - pos);
			default:
				return Quaternion.identity;
			}
		}

		/// <summary>
		/// Position is set before rotation because GetSpawnRot takes the spawn position. The sound
		/// plays here only when PlayAudioOnPrepare is false.
		/// </summary>
		private void SetSkill(SkillInfo skillInfo)
		{
			this.skillInfo = skillInfo;
			if (!PlayAudioOnPrepare && (bool)skillAudio && (bool)skillInfo.user && (bool)skillInfo.user.GetComponent<AudioSource>())
			{
				skillInfo.user.GetComponent<AudioSource>().PlayOneShot(skillAudio);
			}
			Vector3 spawnPos = GetSpawnPos(skillInfo);
			base.transform.position = spawnPos;
			base.transform.rotation = GetSpawnRot(skillInfo, spawnPos);
		}

		public static SkillBase SpawnSkill(SkillBase skillObject, SkillInfo skillInfo, bool autoSetAffect = true)
		{
			// skillInfo is a struct, so the union written below changes only this copy, which is
			// then passed to the handlers and stored by SetSkill.
			SkillBase component = Pool.SpawnSkill(skillObject.gameObject).GetComponent<SkillBase>();
			if (autoSetAffect)
			{
				// AffectUnionType.None, or autoSetAffect false, keeps whatever affectUnion the
				// caller supplied.
				switch (component.affectUnionType)
				{
				case AffectUnionType.Self:
					skillInfo.affectUnion = skillInfo.user.characterState.union;
					break;
				case AffectUnionType.Ally:
					skillInfo.affectUnion = skillInfo.user.characterAttack.allyUnion;
					break;
				case AffectUnionType.Enemy:
					skillInfo.affectUnion = skillInfo.user.characterAttack.enemyUnion;
					break;
				}
			}
			// Pre-spawn handlers see the chosen union but run before SetSkill stores the info and
			// moves the object.
			if (component.doSkillPreSpawned != null)
			{
				component.doSkillPreSpawned(skillInfo);
			}
			component.SetSkill(skillInfo);
			if (component.doSkillSpawned != null)
			{
				component.doSkillSpawned();
			}
			return component;
		}

		public void Despawn()
		{
			if (skillInfo.user != null)
			{
				// Detaches from the caster's list of running skills before any fade, even if the
				// object stays visible for a while.
				skillInfo.user.characterSkill.currentSkills.Remove(this);
			}
			effective = false;
			if (skillFadeOut != null)
			{
				skillFadeOut.FadeOut();
			}
			else
			{
				DespawnImmediately();
			}
		}

		public void DespawnImmediately()
		{
			// Skips the despawn event and the pool return if the object is already inactive, so a
			// second call does nothing.
			if (gameObject.activeSelf)
			{
				if (doSkillDespawn != null)
				{
					doSkillDespawn();
				}
				Pool.DespawnSkill(gameObject);
			}
		}

		private void OnTriggerEnter(Collider other)
		{
			if (!effective)
			{
				return;
			}
			Rigidbody attachedRigidbody = other.attachedRigidbody;
			// With shareRigidBody set, this skill and that one use a single list, so a body
			// handled by either is not handled again.
			BetterList<Rigidbody> betterList = (shareRigidBody != null) ? shareRigidBody.rigidbodyIgnored : rigidbodyIgnored;
			if (attachedRigidbody != null && doSkillTriggerCharacter != null)
			{
				if (betterList.Contains(attachedRigidbody))
				{
					return;
				}
				// The body is recorded even if it is not a character or not in the affected union,
				// so it is never checked again this activation.
				betterList.Add(other.attachedRigidbody);
				CharacterState component = attachedRigidbody.GetComponent<CharacterState>();
				// Union values are tested as bit flags: any overlapping bit between the
				// character's union and affectUnion lets the hit through.
				if (component != null && (component.union & skillInfo.affectUnion) != 0)
				{
					doSkillTriggerCharacter(component);
				}
			}
			else if (doSkillTriggerWall != null && other.CompareTag(LayerManager.ins.wallTag))
			{
				doSkillTriggerWall();
			}
		}

		public void Affect(SkillAffectIndex affectIndex, CharacterCom character, bool affectWhenMine = false)
		{
			if (doSkillAffectDic[affectIndex] == null)
			{
				gameObject.Log("affect index " + affectIndex + " delegate is null,are you miss to accept affect");
				return;
			}
			bool flag = false;
			// Only characters in the caster's enemy union get a hit roll; allies, and skills
			// without a user, always receive the effect.
			if (skillInfo.user != null && (character.characterState.union & skillInfo.user.characterAttack.enemyUnion) != 0)
			{
				MissState value;
				if (!missStateDic.TryGetValue(character, out value))
				{
					// The roll happens once per character per activation. A multi-hit skill
					// therefore hits a target every time or misses it every time, and "miss" shows
					// only once.
					if (GameFormula.CalcHitRate(skillInfo.user, character))
					{
						value = MissState.Hitted;
						missStateDic.Add(character, value);
					}
					else
					{
						character.characterHealth.hud.ShowMiss();
						flag = true;
						value = MissState.Missed;
						missStateDic.Add(character, value);
					}
				}
				else if (value == MissState.Missed)
				{
					flag = true;
				}
			}
			if (!flag)
			{
				doSkillAffectDic[affectIndex](character);
			}
		}

		public void CallPreWarm(SkillInfo info)
		{
			// A null array means no prewarm step. Each entry is given this skill as well as the
			// cast info.
			if (Prewarms != null)
			{
				SkillPreWarmBase[] prewarms = Prewarms;
				foreach (SkillPreWarmBase skillPreWarmBase in prewarms)
				{
					skillPreWarmBase.OnSkillPrepare(info, this);
				}
			}
		}
	}
}
