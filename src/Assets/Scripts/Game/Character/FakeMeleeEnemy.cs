/*
 * Builds the opposing heroes of the melee PvP mode from hero data and keeps the live ones in a
 * static list. SpawnMeleeEnemy places the character at a spawn point through CreateMeleeEnemy and
 * then binds the hero's slot in the mode UI. CreateMeleeEnemy adds this component via
 * SetPrefabToMeleeEnemy, sets Owner and applies the attributes. The setup mirrors Enemy's but uses
 * PVPEnemyAI with automatic pathfinding, and the health bar shows the owner's nickname.
 */
using GameClient;
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
	public class FakeMeleeEnemy : CharacterCom
	{
		/// <summary>
		/// An entry joins in Awake and leaves on death and again on destroy; the second Remove
		/// finds nothing.
		/// </summary>
		public static List<FakeMeleeEnemy> pvpEnemies = new List<FakeMeleeEnemy>();
		public FakeMeleePlayer Owner;

		protected override void Awake()
		{
			base.Awake();
			pvpEnemies.Add(this);

			characterAi.AutoFindPath = true;

			characterHealth.doDeath += HandleOnDeath;

			characterSkill.OnSkillPrepare += (info, slot) => HUDText.Spawn(Singleton<GameObjectManager>.Ins.hudSkillNameAlly,
			characterSkill.mountPointsDic[MountPointType.Body], slot.clientInfo.Data.Name);
		}

		void OnDestroy()
		{
			pvpEnemies.Remove(this);
		}

		private void Start()
		{
			Singleton<GameEvent>.Ins.OnCharacterSpawn(typeof(FakeMeleeEnemy), this);
		}

		public override void OnApplyHeroInfo(HeroInfo heroInfo, bool applyIntensity)
		{
			this.characterHealth.hud.InitProgress(heroInfo, Singleton<GameObjectManager>.Ins.progressHUDPrefab, false).ChangeProgressColor(HUDProgressBase.Red);
			// This reads Owner, so Owner must be assigned before hero info is applied, which
			// CreateMeleeEnemy does.
			this.characterHealth.hud.InitNickName(Owner.playerInfo.Nickname);
		}

		private void HandleOnDeath(CharacterCom murderer)
		{
			pvpEnemies.Remove(this);
			Singleton<GameEvent>.Ins.OnCharacterDead(typeof(FakeMeleeEnemy), this, murderer);
		}

		/// <summary>
		/// 生成近战pvp的敌人
		/// </summary>
		public static FakeMeleeEnemy SpawnMeleeEnemy(int index, Transform spawnPoint, HeroInfo enemyDefs, FakeMeleePlayer owner)
		{
			FakeMeleeEnemy enemyCom = CreateMeleeEnemy(spawnPoint.position, spawnPoint.rotation, enemyDefs, owner);
			enemyCom.characterHealth.dropAfterDeath = true;

			//oppoHero,index(0~2)
			GameModeBase.gameUIInterface.SetHeroInfo(enemyDefs, index, true);
			GameModeMelee.Ins.uiInterface.InitHeroHpProgress(index, enemyCom.characterHealth, true);
			return enemyCom;
		}

		/// <summary>
		/// 根据heroInfo创建敌人
		/// </summary>
		public static FakeMeleeEnemy CreateMeleeEnemy(Vector3 pos, Quaternion rot, HeroInfo heroInfo, FakeMeleePlayer owner)
		{
			var eg = CharacterManager.InsCharacterFromPreload(heroInfo.Data.Prefab, pos, rot);
			var enemyCom = SetPrefabToMeleeEnemy(eg);
			enemyCom.Owner = owner;
			enemyCom.c.ApplyAttr(heroInfo, false);
			return enemyCom;
		}

		/// <summary>
		/// 将预设挂上enemy组件和相关组件
		/// 注意 返回类型是FakeMeleeEnemy
		/// </summary>
		public static FakeMeleeEnemy SetPrefabToMeleeEnemy(GameObject g)
		{
			FakeMeleeEnemy enemyCom = g.AddComponent<FakeMeleeEnemy>();

			LayerManager layers = LayerManager.ins;

			g.tag = layers.enemyTag;
			LayerManager.SetLayerRecursion(g, layers.enemy);
			enemyCom.characterAttack.allyLayer = layers.enemy;
			enemyCom.characterAttack.attackLayer = layers.player;
			enemyCom.characterAttack.alwaysFinishAttack = true;
			enemyCom.characterHealth.dropAfterDeath = true;
			LayerManager.SetLayerRecursion(enemyCom.characterHealth.enemySelectedTrigger.gameObject, layers.enemySelect);

			enemyCom.characterAi.InitAI(new PVPEnemyAI(enemyCom.characterAi));
			enemyCom.characterAi.AutoFindPath = true;
			enemyCom.characterAi.AutoUseSkill = true;

			// This is the bit for the Enemy ordinal. Its complement makes every other union,
			// teammates included, a target.
			enemyCom.characterState.union = (CharacterUnion)Mathf.Pow(2, (int)CharacterUnion.Enemy);
			enemyCom.characterAttack.allyUnion = enemyCom.characterState.union;
			enemyCom.characterAttack.enemyUnion = (CharacterUnion)~((int)enemyCom.characterAttack.allyUnion);

			enemyCom.characterControl.agent.areaMask = 7;

			enemyCom.c.EnableGameCharacterCom();
			return enemyCom;
		}
	}
}
