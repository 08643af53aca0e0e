/*
 * Runs a conquest battle in which the hero team fights the level's first enemy group, with each
 * side's health carried in and out of the fight as a fraction of max HP. Start preloads prefabs,
 * spawns both sides at their stored life fractions, sets up team combo skills and subscribes to
 * character deaths. Death events go to hero or enemy handlers, which pass control to another hero
 * or end the match through the game manager. Win, fail and time-up all hold play and save current
 * HP fractions before the delayed callbacks report the result to the client.
 */
namespace Game
{
	using GameClient;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Game mode conquest.
	/// </summary>
	public class GameModeConquest : GameModeBase
	{
		/// <summary>
		/// Set in Awake and cleared in OnDestroy, so it refers to the most recently awoken
		/// instance.
		/// </summary>
		public static GameModeConquest Ins { private set; get; }

		public IConquestUI uiInterface;

		/// <summary>
		/// 竞技场敌人
		/// </summary>
		public List<ArenaEnemy> enemies;

		public EnemyGroup[] enemygroups;

		/// <summary>
		/// Awake this instance.
		/// </summary>
		public override void Awake()
		{
			base.Awake();

			Ins = this;
			uiInterface = gameUIInterface as IConquestUI;
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			Ins = null;
		}

		/// <summary>
		/// Start this instance.
		/// </summary>
		public override void Start()
		{
			uiInterface.ShowPlayUI(true);

			DamageStatis = new DamageStatis();

			gameManager.AreaTime = Client.Game.TimeLimit;

			// Every character death for the rest of the match is routed to OnCharacterDead.
			Singleton<GameEvent>.Ins.OnCharacterDead += OnCharacterDead;

			LevelData mapInfo = Client.Game.MapInfo.LevelData;
			TeamInfo heroGroup = Client.Game.GameInfo.Team;
			enemygroups = mapInfo.EnemyGroups;

			// Prefabs from every enemy group and every filled hero slot are gathered so the spawns
			// below come from the preload cache.
			List<string> prefabs = new List<string>();
			foreach (EnemyGroup group in enemygroups)
			{
				foreach (EnemyDef enemyInfo in group.Enemys)
				{
					prefabs.Add(enemyInfo.HeroData.Prefab);
				}
			}

			foreach (var heroInfo in heroGroup.Heros)
			{
				if(heroInfo != null)
					prefabs.Add(heroInfo.Data.Prefab);
			}

			CharacterManager.LoadPreloadPrefabs(prefabs);


			Transform playerSpawnTransform = Singleton<ArenaSpawn>.Ins.playerSpawn;
			// Slot index i sets both the spawn offset and the hero's index, so an empty slot
			// leaves a gap instead of shifting later heroes.
			for (int i = 0; i < heroGroup.Heros.Count; i++)
			{
				if (heroGroup.Heros[i] != null)
				{
					GameObject heroPrefab = CharacterManager.InsCharacterFromPreload(heroGroup.Heros[i].Data.Prefab, 
															                         Hero.GetPositionByType(playerSpawnTransform, i), 
																					 playerSpawnTransform.rotation);
					var hero = Hero.CreateHero(heroPrefab , heroGroup.Heros[i], i);
					// ConquestLife is a fraction of max HP. For example, 0.6 with HPMax 1000
					// starts the hero at 600 HP.
					hero.characterHealth.SetHPSafe(heroGroup.Heros[i].ConquestLife * hero.characterHealth.HPMax);
				}
			}

			LTHCamera.instance.SetAngleY(Client.Game.MapInfo.LevelData.EnemyGroups[0].Camera, false);
			LTHCamera.instance.SetTarget(Hero.heros[0],false);


			// Only the first enemy group is spawned, and the camera angle is also taken from that
			// group.
			enemies = ArenaEnemy.SpawnArenEnemy(Singleton<ArenaSpawn>.Ins.enemySpawn, mapInfo.EnemyGroups[0].Enemys,true);
			// An empty first group counts as an immediate win.
			if (enemies.Count == 0)
			{
				gameManager.GameWin(Hero.heros[0]);
			}
			else
			{
				foreach (ArenaEnemy enemy in enemies)
				{
					enemy.characterHealth.SetHPSafe(enemy.characterState.heroInfo.ConquestEnemyLife * enemy.characterHealth.HPMax);
				}
			}

			// The player's combo skill is shown in the UI and activated. The enemy team's skill is
			// only created, so it takes effect only if it is passive.
			CharacterSkillSlot skill = SetTeamSkill(heroGroup.ComboSkill, false);
           if (skill != null)
            {
                uiInterface.InitTeamSkill(skill);
                skill.isActive = true;
            }
			if (mapInfo.EnemyGroups[0].Team!=null)
			{
				SetTeamSkill(mapInfo.EnemyGroups[0].Team.ComboSkill, true);
			}

            base.SpawnArtifactSkill();
		}

		private CharacterSkillSlot SetTeamSkill(ComboSkillInfo comboSkillInfo, bool isEnemy)
		{
			if (comboSkillInfo == null)
			{
				return null;
			}

			string path = comboSkillInfo.Data.Skill.Prefab;
			SkillBase obj = GameObjectUtility.LoadSkillFromUpdate(path);

			// Pow(2, 1) gives 2, so the mask starts as the single bit worth 2. Each ~ flips every
			// bit. An enemy team flips it once, and an enemy-targeting skill flips it again, so an
			// enemy team's enemy-targeting skill ends back at 2.
			CharacterUnion affectUnion = (CharacterUnion)(int)Mathf.Pow(2, 1);//影响自己
			if (isEnemy)
			{
				affectUnion = ~affectUnion;
			}

			if (obj.affectUnionType == AffectUnionType.Enemy)
			{
				affectUnion = ~affectUnion;
			}

			TeamSkillSlot slot = new TeamSkillSlot();
			slot.InitData(comboSkillInfo.Skill, -1, null);
			slot.skillObject = obj;

			SkillInfo info = new SkillInfo(slot.args, affectUnion);
			slot.skillInfo = info;

			// Passive team skills are spawned at once, with no activation step.
			if (slot.isPassive)
			{
				slot.Spawn();
			}

			return slot;
		}

		private void OnCharacterDead(System.Type type, CharacterCom characterCom, CharacterCom murderer)
		{
			if (type == typeof(Hero))
			{
				OnHeroDead(characterCom, murderer);
			}
			else if (type == typeof(ArenaEnemy))
			{
				OnEnemyDead(characterCom, murderer);
			}
		}

		private void OnEnemyDead(CharacterCom e, CharacterCom murderer)
		{
			ArenaEnemy enemy = e as ArenaEnemy;

			//检测是否全部死亡
			bool isAllDead = true;
			// The whole spawn list is scanned, so the win fires only when no listed enemy still
			// reports alive.
			foreach (ArenaEnemy temp in enemies)
			{
				if (temp.characterHealth.isAlive)
				{
					isAllDead = false;
					break;
				}
			}

			if(isAllDead)
			{
				gameManager.PauseTimer();
				// The enemy that died last is passed as the win character.
				GameManager.ins.GameWin(e);
			}
		}

		private void OnHeroDead(CharacterCom c, CharacterCom murderer)
		{
			// Deaths after the match is decided are ignored.
			if (gameManager.gameIsOver)
			{
				return;
			}

			Hero hero = c as Hero;
			// Only the loss of the controlled hero matters. Control moves to the first living hero
			// in slot order, and if none is left the match fails.
			if (hero.isControled)
			{
				bool see = false;
				for (int i = 0; i < Hero.heros.Length; i++)
				{
					var v = Hero.heros[i];
					if (v != null && v.characterHealth.isAlive)
					{
						see = true;
						v.SetControled();
						LTHCamera.instance.SetTarget(v,true);

						uiInterface.SelectHero(v.index);
						
						break;
					}
				}

				if (!see)
				{
					this.gameManager.GameFail();
				}
			}
		}

		/// <summary>
		/// 暂停游戏
		/// </summary>
		public override void PauseGame()
		{
			Time.timeScale = 0;
		}
		/// <summary>
		/// 继续游戏
		/// </summary>
		public override void ResumeGame()
		{
			// Resume restores the manager's time scale rather than 1.
			Time.timeScale = gameManager.TimeScale;
		}

		public override void OnLoadFinish()
		{
			// Loading completion starts the match through the game manager.
			gameManager.OnStartGame();
		}

		public override void OnStartGame()
		{
			gameManager.gameStarted = true;
			gameManager.ResumeHoldGame();
		}

		/// <summary>
		/// 游戏胜利
		/// </summary>
		public override void GameWin(CharacterCom c)
		{
			uiInterface.ShowPlayUI(false);
			// Win, fail and time-up share the same UI hiding, hold and life saving. Win and fail
			// also add the slow-motion and FOV tweens.
			HoldGame();
			SetConquestLife();
			LTHCamera.instance.SetTarget(c, true);
			LTHCamera.instance.lookAtForward = false;
			TimeScaleTween.StartAnimation(gameManager.timeScaleCurve, gameManager.timeScaleTime);
			FOVTween.StartAnimation(gameManager.fovCurve, gameManager.fovTime);
		}

		public override void GameWinDelay()
		{
			LTHCamera.instance.SetTarget(Hero.currentControledHero, true);
			LTHCamera.instance.lookAtForward = true;
			Client.Game.GameWin(3);
		}

		/// <summary>
		/// 游戏失败
		/// </summary>
		public override void GameFail()
		{
			uiInterface.ShowPlayUI(false);
			HoldGame();
			SetConquestLife();
			LTHCamera.instance.lookAtForward = false;
			TimeScaleTween.StartAnimation(gameManager.timeScaleCurve, gameManager.timeScaleTime);
			FOVTween.StartAnimation(gameManager.fovCurve, gameManager.fovTime);
			LTHLuminanceHolder.ins.StartAnim(gameManager.failCurve, gameManager.failCurveTime,false);
		}

		public override void GameFailDelay()
		{
			Client.Game.GameFail();
		}

		/// <summary>
		/// 游戏时间到
		/// </summary>
		public override void GameTimeUp()
		{
			uiInterface.ShowPlayUI(false);
			HoldGame();
			SetConquestLife();
		}

		public override void GameTimeUpDelay()
		{
			Client.Game.GameTimeUp();
		}

		void SetConquestLife()
		{
			for (int i = 0; i < Hero.heros.Length; i++)
			{
				if (Hero.heros[i] != null)
				{
					// HP is divided as a float, so 450 of 1000 stores 0.45, which Start multiplies
					// by HPMax on the next fight.
					Hero.heros[i].characterState.heroInfo.ConquestLife = Hero.heros[i].characterHealth.HP / (float)Hero.heros[i].characterHealth.HPMax;
				}
			}

			foreach (ArenaEnemy enemy in enemies)
			{
				if (enemy != null)
				{
					enemy.characterState.heroInfo.ConquestEnemyLife = enemy.characterHealth.HP / (float)enemy.characterHealth.HPMax;
				}
			}
		}
	}
}
