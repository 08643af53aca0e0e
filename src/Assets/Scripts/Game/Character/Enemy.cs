/*
 * Turns a preloaded character prefab into an AI-driven enemy and keeps live enemies in a shared
 * static list. CreateEnemy instantiates the prefab, SetPrefabToEnemy adds this component and sets
 * its tag, layers, attack targets, AI and union flags, and then the config and hero attributes are
 * applied. Awake runs inside AddComponent on an active object, so it joins the list and wires the
 * hurt, death and skill events at that point. Start runs later, raises the spawn event and can
 * attach the enchant effect.
 */
using GameClient;
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
	public class Enemy : CharacterCom
	{
		/// <summary>
		/// Shared by every Enemy. An entry is added in Awake and removed both on death and on
		/// destroy; the second List.Remove simply finds nothing.
		/// </summary>
		public static List<Enemy> enemies = new List<Enemy>();

		[System.NonSerialized]
		public EnemyDef enemyDef;//从外部以及动态创建时的配置

		private RunePreWarnBase _preWarn;
		private GameObject _enchantEffect;

		protected override void Awake()
		{
			base.Awake();

			enemies.Add(this);

			// 被攻击会闪光
			characterHealth.doHurt += (suffer, damage, murderer, magic, critical, args) =>
			characterRenderer.HurtBlink(damage, murderer, magic, critical, args);

			characterHealth.doDeath += DoDeath;

			// The pre-warn reference is kept so that an interrupted skill can hide it.
			characterSkill.OnSkillPrepare += (info, slot) => _preWarn = RunePreWarnBase.Show(characterSkill, info);
			characterSkill.OnSkillPrepare += (info, slot) => HUDText.Spawn(Singleton<GameObjectManager>.Ins.hudSkillNameEnemy,
			characterSkill.mountPointsDic[MountPointType.Body], slot.clientInfo.Data.Name);
			characterSkill.OnSkillInterupted += () =>
			{
				// Only a pre-warn that was shown and is still active gets hidden.
				if (_preWarn != null && _preWarn.gameObject.activeSelf)
				{
					_preWarn.Hide();
				}
			};
		}

		private void DoDeath(CharacterCom murderer)
		{
			enemies.Remove(this);
			if (_enchantEffect != null)
			{
				Destroy(_enchantEffect);
			}
			Singleton<GameEvent>.Ins.OnCharacterDead(typeof(Enemy), this, murderer);
		}

		public override void OnApplyHeroInfo(HeroInfo heroInfo, bool applyIntensity)
		{
			this.characterHealth.hud.InitProgress(heroInfo, Singleton<GameObjectManager>.Ins.simpleRedProgHUDPrefab, true);
		}

		private void OnDestroy()
		{
			enemies.Remove(this);
		}

		private void Start()
		{
			Singleton<GameEvent>.Ins.OnCharacterSpawn(typeof(Enemy), this);

			// CreateEnemy sets enemyDef after AddComponent, so the value can be read here but not
			// in Awake. Enemies built by SetPrefabToEnemy alone have no enemyDef and get no
			// effect.
			if (enemyDef != null && enemyDef.HeroInfo.Data.IsHero)
			{
				_enchantEffect = Instantiate(Singleton<GameObjectManager>.Ins.EnchantEffect) as GameObject;
				_enchantEffect.transform.parent = characterSkill.mountPointsDic[MountPointType.Body];
				_enchantEffect.transform.localPosition = Vector3.zero;
				_enchantEffect.transform.localRotation = Quaternion.identity;
			}
		}

		/// <summary>
		/// 根据enemy信息创建敌人
		/// </summary>
		public static Enemy CreateEnemy(Vector3 pos, Quaternion rot, EnemyDef enemyDef)
		{
			HeroInfo heroInfo = enemyDef.HeroInfo;
			var eg = CharacterManager.InsCharacterFromPreload(heroInfo.Data.Prefab, pos, rot);
			var enemyCom = SetPrefabToEnemy(eg);

			enemyCom.enemyDef = enemyDef;
			enemyCom.c.ApplyAttr(heroInfo, true);
			if (enemyDef.IsBoss)
			{
				eg.AddComponent<Boss>().enmeyCom = enemyCom;
			}

			return enemyCom;
		}

		/// <summary>
		/// 将预设挂上enemy组件和相关组件
		/// 注意 返回类型是Enemy
		/// </summary>
		public static Enemy SetPrefabToEnemy(GameObject g)
		{
			Enemy enemyCom = g.AddComponent<Enemy>();

			LayerManager layers = LayerManager.ins;

			g.tag = layers.enemyTag;
			LayerManager.SetLayerRecursion(g, layers.enemy);
			enemyCom.characterAttack.allyLayer = layers.enemy;
			enemyCom.characterAttack.attackLayer = layers.player;
			enemyCom.characterAttack.alwaysFinishAttack = true;
			enemyCom.characterHealth.dropAfterDeath = true;
			LayerManager.SetLayerRecursion(enemyCom.characterHealth.enemySelectedTrigger.gameObject, layers.enemySelect);

			enemyCom.characterAi.InitAI(new EnemyAI(enemyCom.characterAi));
			enemyCom.characterAi.AutoFindPath = false;
			enemyCom.characterAi.AutoUseSkill = true;

			// Turns the union's ordinal into a single bit flag, so an ordinal of 2 gives 2^2 = 4.
			// The enemy mask below is its complement, so every other bit counts as hostile.
			enemyCom.characterState.union = (CharacterUnion)Mathf.Pow(2, (int)CharacterUnion.Enemy);
			enemyCom.characterAttack.allyUnion = enemyCom.characterState.union;
			enemyCom.characterAttack.enemyUnion = (CharacterUnion)~((int)enemyCom.characterAttack.allyUnion);

			// The value 7 sets the low three NavMesh area bits, which limits the areas the agent
			// may walk on.
			enemyCom.characterControl.agent.areaMask = 7;

			enemyCom.c.EnableGameCharacterCom();
			return enemyCom;
		}
	}	
}
