/*
 * Builds the allied AI hero of the melee PvP mode, the player-side counterpart of FakeMeleeEnemy.
 * SetPrefabToMeleeTeammate tags and layers it as a player, aims its attacks at the enemy layer and
 * gives it the Teammate union bit. CreateMeleeTeammate sets the owner and applies attributes, and
 * SpawnMeleeTeammate binds the UI slots and the owner's team buffs. Unlike the enemy types it
 * keeps no static list, and its Start and death handler use UI slot 1 directly instead of the
 * spawn index.
 */
using GameClient;
using UnityEngine;
namespace Game
{
	public class FakeMeleeTeammate : CharacterCom
	{
		public FakeMeleePlayer owner;

		protected override void Awake()
		{
			base.Awake();

			characterAi.AutoFindPath = true;
			characterHealth.doDeath += HandleOnDeath;
			characterSkill.OnSkillPrepare += (info, slot) => HUDText.Spawn(Singleton<GameObjectManager>.Ins.hudSkillNameAlly,
			characterSkill.mountPointsDic[MountPointType.Body], slot.clientInfo.Data.Name);
		}

		private void Start()
		{
			Singleton<GameEvent>.Ins.OnCharacterSpawn(typeof(FakeMeleeTeammate), this);

			//self,index(0~2)
			GameModeMelee.Ins.uiInterface.SetHeroInfo(this.characterState.heroInfo, 1, false);
		}

		public override void OnApplyHeroInfo(HeroInfo heroInfo, bool applyIntensity)
		{
			this.characterHealth.hud.InitProgress(heroInfo, Singleton<GameObjectManager>.Ins.progressHUDPrefab, false).ChangeProgressColor(HUDProgressBase.Blue);
			// owner must already be set, and CreateMeleeTeammate sets it before applying
			// attributes.
			this.characterHealth.hud.InitNickName(owner.playerInfo.Nickname);
		}

		private void HandleOnDeath(CharacterCom murderer)
		{
			// Reports the death on the same fixed slot 1 that Start uses.
			GameModeMelee.Ins.uiInterface.HeroDied(1, false);
			Singleton<GameEvent>.Ins.OnCharacterDead(typeof(FakeMeleeTeammate), this, murderer);
		}

		/// <summary>
		/// 生成近战的队友
		/// </summary>
		public static FakeMeleeTeammate SpawnMeleeTeammate(int index, Transform spawnPoint, HeroInfo enemyDefs, FakeMeleePlayer owner)
		{
			FakeMeleeTeammate enemyCom = CreateMeleeTeammate(spawnPoint.position, spawnPoint.rotation, enemyDefs, owner);
			enemyCom.characterHealth.dropAfterDeath = true;
			GameModeBase.gameUIInterface.SetHeroInfo(enemyDefs, index, false);
			GameModeMelee.Ins.uiInterface.InitHeroHpProgress(index, enemyCom.characterHealth, false);
			GameModeMelee.Ins.uiInterface.InitEnemyVipBuff(owner.teamInfo);
			return enemyCom;
		}

		/// <summary>
		/// 根据heroInfo创建队友
		/// </summary>
		public static FakeMeleeTeammate CreateMeleeTeammate(Vector3 pos, Quaternion rot, HeroInfo heroInfo, FakeMeleePlayer owner)
		{
			var eg = CharacterManager.InsCharacterFromPreload(heroInfo.Data.Prefab, pos, rot);
			var enemyCom = SetPrefabToMeleeTeammate(eg);
			enemyCom.owner = owner;
			enemyCom.c.ApplyAttr(heroInfo, false);
			return enemyCom;
		}

		/// <summary>
		/// 将预设挂上队友组件和相关组件
		/// 注意 返回类型是FakeMeleeTeammate
		/// </summary>
		public static FakeMeleeTeammate SetPrefabToMeleeTeammate(GameObject g)
		{
			FakeMeleeTeammate enemyCom = g.AddComponent<FakeMeleeTeammate>();

			LayerManager layers = LayerManager.ins;

			g.tag = layers.playerTag;
			LayerManager.SetLayerRecursion(g, layers.player);
			enemyCom.characterAttack.allyLayer = layers.player;
			enemyCom.characterAttack.attackLayer = layers.enemy;
			enemyCom.characterAttack.alwaysFinishAttack = true;
			enemyCom.characterHealth.dropAfterDeath = true;
			// Unlike the enemy types, the selection trigger goes on the player layer rather than
			// enemySelect.
			LayerManager.SetLayerRecursion(enemyCom.characterHealth.enemySelectedTrigger.gameObject, layers.player);

			enemyCom.characterAi.InitAI(new PVPEnemyAI(enemyCom.characterAi));
			enemyCom.characterAi.AutoFindPath = true;
			enemyCom.characterAi.AutoUseSkill = true;

			enemyCom.characterState.union = (CharacterUnion)Mathf.Pow(2, (int)CharacterUnion.Teammate);
			enemyCom.characterAttack.allyUnion = enemyCom.characterState.union;
			// This is the complement of the Teammate bit, so every other union, enemies included,
			// can be attacked.
			enemyCom.characterAttack.enemyUnion = (CharacterUnion)~((int)enemyCom.characterAttack.allyUnion);

			enemyCom.characterControl.agent.areaMask = 7;

			enemyCom.c.EnableGameCharacterCom();
			return enemyCom;
		}
	}
}
