/*
 * Runs an offline four-side melee round in which the side list from GetAllFakeMeleePlayers is used
 * by position: entry 0 is treated as the local player, entries 1 and 3 are the two enemies, and
 * entry 2 is the teammate. Each side fields one roster hero at a time. On a death callback from
 * GameEvent, the mode records the loss, credits the killer's side, advances that side's index and
 * spawns the next hero. When a roster is used up, it checks whether both enemies are out (win) or
 * both the player and the teammate are out (fail). Damage is credited through the same attacker
 * routing, and results reach Client.Game in the Delay overrides.
 */
using UnityEngine;
using System.Collections;
using GameClient;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Game
{
	public class GameModeMelee : GameModeBase
	{
		/// <summary>
		/// Set in Awake and cleared in OnDestroy, so Ins is null outside the mode's lifetime.
		/// </summary>
		static GameModeMelee ins;

		public IMeleeUI uiInterface;

		public GameModeMelee ()
		{
			// Spawn 0 is where OnHeroDied places the local player's replacement heroes.
			// PVPSpawn.ins must already exist when the mode is constructed.
			sp = PVPSpawn.ins.spawns[0];
		}

		public static GameModeMelee Ins
		{
			get{ return ins; }
			private set{ ins = value; }
		}

		public override void Awake ()
		{
			base.Awake ();
			GameManager.IsOnline = false;
			Ins = this;
			// The as cast gives null if the shared UI does not implement IMeleeUI, and every later
			// uiInterface call would then fail.
			uiInterface = GameModeBase.gameUIInterface as IMeleeUI;
		}

        public override void OnDestroy()
        {
            base.OnDestroy();
            Ins = null;
        }

		public FakeMeleeEnemy Enemy_first;
		public FakeMeleeEnemy Enemy_second;
		public FakeMeleeTeammate Teammate;

		public int Enemy_First_DiedNum;
		public int Enemy_Second_DiedNum;
		public int Teammate_DiedNum;
		public int Player_DiedNum;

		/// <summary>
		/// Roster sizes per side, filled in Start. Together with the Current index fields they
		/// decide when a side has no heroes left.
		/// </summary>
		int TotalHero;
		int TotalTeammateHero;
		int TotalEnemy_FirstHero;
		int TotalEnemy_SecondHero;

		/// <summary>
		/// Each index points at the roster entry currently on the field, which also equals the
		/// number of heroes that side has lost.
		/// </summary>
		private int CurrentHeroIndex;
		private Transform sp;

		private int CurrentEnemyIndex_1;
		private int CurrentEnemyIndex_2;
		private int CurrentTeammateIndex;

		/// <summary>
		/// Set only when a teammate replacement spawns. OnHeroDied uses it to move the camera to
		/// the teammate, so before the first teammate death the camera is not moved.
		/// </summary>
		FakeMeleeTeammate teammateCom;

        public override void Start()
		{
			uiInterface.ShowPlayUI (true);

			gameManager.AreaTime = GameClient.Client.Game.TimeLimit;

			// From here on, every damage, death and spawn raised through GameEvent is routed to
			// this mode.
			Singleton<GameEvent>.Ins.OnCharacterDead += OnCharacterDead;
			Singleton<GameEvent>.Ins.OnCharacterSpawn += OnCharacterSpawn;
			Singleton<GameEvent>.Ins.onCharacterHurt += OnDamage;

			// Collects each distinct prefab across all rosters so every hero can later be
			// instantiated from the preload cache. Null roster slots are skipped.
			var preloadHeroIds = new List<string>();
			foreach(var player in GameClient.FakeMeleePlayer.allPlayer.Values)
				foreach(var hero in player.teamInfo.Heros)
					if(hero != null && !preloadHeroIds.Contains(hero.Data.Prefab))
						preloadHeroIds.Add(hero.Data.Prefab);
			
			CharacterManager.LoadPreloadPrefabs(preloadHeroIds);

			var heroPosition = PVPSpawn.ins.spawns[0];

			var FMPlayers = FakeMeleePlayer.mineIns.GetAllFakeMeleePlayers();
			// Only the first player flagged isMine gets a hero here. Its spawn offset comes from
			// the list position i, while later respawns in OnHeroDied use offset 0.
			for (int i = 0; i < FMPlayers.Count; i++)
			{
				FakeMeleePlayer player = FMPlayers[i];

				if (player.isMine)
				{
					TotalHero = player.teamInfo.Heros.Count;

					GameObject heroObj = CharacterManager.InsCharacterFromPreload(player.teamInfo.Heros[0].Data.Prefab, Hero.GetPositionByType(heroPosition,i), heroPosition.rotation);
					Hero hero = Hero.CreateHero(heroObj, player.teamInfo.Heros[0], 0);
					player.currentCharacter = hero;

                    hero.GetComponent<CharacterHealth>().hud.InitNickName(player.playerInfo.Nickname);

                    uiInterface.InitScore(0, player, false);

					break;
				}
			}

            // The other sides are taken by fixed list position, each starting with roster entry 0.
            // The first number passed to the spawn call matches the slot given to InitScore, and
            // InitScore gets true for the enemy sides and false for the own side.
            TotalEnemy_FirstHero = FMPlayers[1].teamInfo.Heros.Count;
            FMPlayers[1].currentCharacter = FakeMeleeEnemy.SpawnMeleeEnemy(0, PVPSpawn.ins.spawns[1], FMPlayers[1].teamInfo.Heros[0], FMPlayers[1]);
            uiInterface.InitScore(0, FMPlayers[1], true);

            TotalEnemy_SecondHero = FMPlayers[3].teamInfo.Heros.Count;
            FMPlayers[3].currentCharacter = FakeMeleeEnemy.SpawnMeleeEnemy(1, PVPSpawn.ins.spawns[3], FMPlayers[3].teamInfo.Heros[0], FMPlayers[3]);
            uiInterface.InitScore(1, FMPlayers[3], true);

            TotalTeammateHero = FMPlayers[2].teamInfo.Heros.Count;
            FMPlayers[2].currentCharacter = FakeMeleeTeammate.SpawnMeleeTeammate(1, PVPSpawn.ins.spawns[2], FMPlayers[2].teamInfo.Heros[0], FMPlayers[2]);
            uiInterface.InitScore(1, FMPlayers[2], false);

            LTHCamera.instance.SetTarget(Hero.heros[0], false);
            LTHCamera.instance.SetAngleY(GameClient.Client.Game.MapInfo.LevelData.EnemyGroups[0].Camera, false);

			UIInterface.ToggleAutoAttack (true);
			PlayerController.Ins.enabled = true;

            SpawnArtifactSkill();
		}

		void OnCharacterSpawn(Type type, CharacterCom characterCom)
		{
			Pool.SpawnEffect ((GameObject)Singleton<GameObjectManager>.Ins.HeroSpawnEffect, characterCom.transform.position);
		}

        /// <summary>
        /// Finds the attacker's side from its component and, for enemies, from Owner.num (2 maps to
        /// list entry 1, 4 to entry 3). That side's record gets both HeroDamaged and
        /// HeroCauseDamage with the same damage and victim. Attackers matching none of these cases
        /// are ignored.
        /// </summary>
        public void OnDamage(CharacterCom murderer, CharacterCom suffer, float damage, bool critical, bool isMagic, bool direct, Dictionary<string, object> customArgs)
		{
            var FMPlayers = FakeMeleePlayer.mineIns.GetAllFakeMeleePlayers();
            if (murderer.GetComponent<Hero>() != null)
            {
                FakeMeleePlayer mine = FMPlayers[0];
                mine.HeroDamaged(damage, suffer);
                mine.HeroCauseDamage(damage, suffer);
            }
            else if (murderer.GetComponent<FakeMeleeEnemy>() != null)
            {
                FakeMeleeEnemy enemy = murderer.GetComponent<FakeMeleeEnemy>();
                if (enemy.Owner.num == 2)
                {
                    FakeMeleePlayer eFirst = FMPlayers[1];
                    eFirst.HeroDamaged(damage, suffer);
                    eFirst.HeroCauseDamage(damage, suffer);
                }
                else if (enemy.Owner.num == 4)
                {
                    FakeMeleePlayer eSecond = FMPlayers[3];
                    eSecond.HeroDamaged(damage, suffer);
                    eSecond.HeroCauseDamage(damage, suffer);
                }
            }
            else if (murderer.GetComponent<FakeMeleeTeammate>() != null)
            {
                FakeMeleePlayer teammate = FMPlayers[2];
                teammate.HeroDamaged(damage, suffer);
                teammate.HeroCauseDamage(damage, suffer);
            }
        }

		void OnCharacterDead(Type type, CharacterCom c, CharacterCom murder)
		{
			// Compares exact types, so a subclass of these types is not matched and its death is
			// ignored.
			if (type == typeof(FakeMeleeEnemy))
			{
				OnEnemyDied (c,murder);
			}
			else if (type == typeof(FakeMeleeTeammate))
			{
				OnTeammaterDied (c,murder);
			}
			else if (type == typeof(Hero))
			{
				OnHeroDied (c,murder);
			}
		}

		public void OnHeroDied (CharacterCom c, CharacterCom murder)
		{
            var FMPlayers = FakeMeleePlayer.mineIns.GetAllFakeMeleePlayers();
            FakeMeleePlayer player = FMPlayers[0];

            // Each death follows this order: credit the killer, record the current roster hero as
            // dead, notify, then advance the index, so deadHeros gets the hero that just fell.
            // Example: with TotalHero 3, the third death moves the index from 2 to 3, which is not
            // below 3, so watch mode starts.
            KillHero(player, c, murder);

            player.deadHeros.Add(player.teamInfo.Heros[CurrentHeroIndex]);

            player.HeroDie(c, player, murder);

			CurrentHeroIndex ++;

            player.nowSpawnedIndex = CurrentHeroIndex;
            if (CurrentHeroIndex < TotalHero)
			{
				GameObject go = CharacterManager.InsCharacterFromPreload(player.teamInfo.Heros[CurrentHeroIndex].Data.Prefab, Hero.GetPositionByType(sp,0), sp.rotation);
				player.currentCharacter = Hero.CreateHero(go, player.teamInfo.Heros[CurrentHeroIndex], 0);

				LTHCamera.instance.SetTarget(Hero.heros[0], false);
				LTHCamera.instance.SetAngleY(GameClient.Client.Game.MapInfo.LevelData.EnemyGroups[0].Camera, false);
			}
            else 
			{
				uiInterface.ShowWatchMode();
				PlayerController.Ins.enabled = false;
                HitPoint.Ins.gameObject.SetActive(false);
                EnemyIndicator.Ins.gameObject.SetActive(false);

				// True once the teammate roster is also used up; with 2 teammate heroes it holds
				// when the index is 2. The game is then lost; otherwise the camera switches to the
				// teammate.
				if (CurrentTeammateIndex + 1 > TotalTeammateHero)
				{
					FinalKill (player, c, murder);
					gameManager.GameFail ();
				}
				else
				{
					if(teammateCom != null)
					{
						LTHCamera.instance.SetTarget(teammateCom, false);
						LTHCamera.instance.SetAngleY(GameClient.Client.Game.MapInfo.LevelData.EnemyGroups[0].Camera, false);
					}
				}
			}
		}

		public void OnEnemyDied (CharacterCom c, CharacterCom murder)
		{
			// Enemy sides are told apart by Owner.num: 2 is list entry 1 with CurrentEnemyIndex_1,
			// and 4 is entry 3 with CurrentEnemyIndex_2.
			FakeMeleeEnemy enemy = c.GetComponent<FakeMeleeEnemy>();

			//敌人玩家1 的 死亡回调
			if (enemy.Owner.num == 2)
			{
                var FMPlayers = FakeMeleePlayer.mineIns.GetAllFakeMeleePlayers();
                FakeMeleePlayer player = FMPlayers[1];
                player.deadHeros.Add(player.teamInfo.Heros[CurrentEnemyIndex_1]);

                player.HeroDie(c, player, murder);

                CurrentEnemyIndex_1++;

                KillHero(player, c, murder);

                player.nowSpawnedIndex = CurrentEnemyIndex_1;
                if (CurrentEnemyIndex_1 < TotalEnemy_FirstHero)
                {
                    Enemy_first = FakeMeleeEnemy.SpawnMeleeEnemy(0, PVPSpawn.ins.spawns[1], player.teamInfo.Heros[CurrentEnemyIndex_1], player);
                    player.currentCharacter = Enemy_first;
                }
                else
                {
                    // This side is out, but the game is won only if the other enemy's index has
                    // also reached its total. Example: if the first enemy has 2 heroes and the
                    // second has 3, the first side's second death ends the game only if the second
                    // side has already lost all 3.
                    uiInterface.HeroDied(0, true);

                    if (CurrentEnemyIndex_2 >= TotalEnemy_SecondHero)
                    {
                        FinalKill(player, c, murder);

                        gameManager.GameWin(null);
                    }
                }
			}
			//敌人玩家2 的 死亡回调
			else if(enemy.Owner.num == 4)
			{
                var FMPlayers = FakeMeleePlayer.mineIns.GetAllFakeMeleePlayers();
				FakeMeleePlayer player = FMPlayers[3];
                player.deadHeros.Add(player.teamInfo.Heros[CurrentEnemyIndex_2]);

                player.HeroDie(c, player, murder);

                KillHero(player, c, murder);

				CurrentEnemyIndex_2 ++;

                player.nowSpawnedIndex = CurrentEnemyIndex_2;
                if (CurrentEnemyIndex_2 < TotalEnemy_SecondHero)
				{
					Enemy_second = FakeMeleeEnemy.SpawnMeleeEnemy (1, PVPSpawn.ins.spawns [3], player.teamInfo.Heros[CurrentEnemyIndex_2], player);
                    player.currentCharacter = Enemy_second;
				}
				else
				{
                    uiInterface.HeroDied (1, true);

					// Mirrors the first enemy's check, so whichever enemy side runs out last
					// triggers the win.
					if (CurrentEnemyIndex_1 >= TotalEnemy_FirstHero)
					{
						FinalKill (player, c, murder);

						gameManager.GameWin (null);
					}
				}
			}
		}

		public void OnTeammaterDied (CharacterCom c, CharacterCom murder)
		{
            var FMPlayers = FakeMeleePlayer.mineIns.GetAllFakeMeleePlayers();
            FakeMeleePlayer player = FMPlayers[2];
            player.deadHeros.Add(player.teamInfo.Heros[CurrentTeammateIndex]);

            player.HeroDie(c, player, murder);

            KillHero(player, c, murder);
            
            CurrentTeammateIndex ++;

            player.nowSpawnedIndex = CurrentTeammateIndex;
            if (CurrentTeammateIndex < TotalTeammateHero)
            {
                teammateCom = FakeMeleeTeammate.SpawnMeleeTeammate(1, PVPSpawn.ins.spawns[2], player.teamInfo.Heros[CurrentTeammateIndex], player);
                player.currentCharacter = teammateCom;
            }
            else
            {
                uiInterface.HeroDied(1, false);

                // Mirrors the fail check in OnHeroDied: the teammate's last death loses the game
                // only when CurrentHeroIndex has reached TotalHero, meaning the player's roster is
                // empty too.
                if (CurrentHeroIndex + 1 > TotalHero)
                {
                    FinalKill(player, c, murder);

                    gameManager.GameFail();
                }
            }
        }

        /// <summary>
        /// Credits a kill to the killer's side, using the same component and Owner.num routing as
        /// OnDamage. FinalKill below repeats this routing for the death that ends the match.
        /// </summary>
        public void KillHero(FakeMeleePlayer killedPlayer, CharacterCom c, CharacterCom murder)
        {
            var FMPlayers = FakeMeleePlayer.mineIns.GetAllFakeMeleePlayers();
            if (murder.GetComponent<Hero>() != null)
            {
                FakeMeleePlayer player = FMPlayers[0];
                player.KillHero(murder, killedPlayer, c);
            }
            else if (murder.GetComponent<FakeMeleeEnemy>() != null)
            {
                FakeMeleeEnemy enemy = murder.GetComponent<FakeMeleeEnemy>();
                if (enemy.Owner.num == 2)
                {
                    FakeMeleePlayer player = FMPlayers[1];
                    player.KillHero(murder, killedPlayer, c);
                }
                else if (enemy.Owner.num == 4)
                {
                    FakeMeleePlayer player = FMPlayers[3];
                    player.KillHero(murder, killedPlayer, c);
                }
            }
            else if (murder.GetComponent<FakeMeleeTeammate>() != null)
            {
                FakeMeleePlayer player = FMPlayers[2];
                player.KillHero(murder, killedPlayer, c);
            }
        }

        public void FinalKill(FakeMeleePlayer killedPlayer, CharacterCom c, CharacterCom murder)
        {
            var FMPlayers = FakeMeleePlayer.mineIns.GetAllFakeMeleePlayers();
            if (murder.GetComponent<Hero>() != null)
            {
                FakeMeleePlayer player = FMPlayers[0];
                player.FinalKill(murder, killedPlayer, c);
            }
            else if (murder.GetComponent<FakeMeleeEnemy>() != null)
            {
                FakeMeleeEnemy enemy = murder.GetComponent<FakeMeleeEnemy>();
                if (enemy.Owner.num == 2)
                {
                    FakeMeleePlayer player = FMPlayers[1];
                    player.FinalKill(murder, killedPlayer, c);
                }
                else if (enemy.Owner.num == 4)
                {
                    FakeMeleePlayer player = FMPlayers[3];
                    player.FinalKill(murder, killedPlayer, c);
                }
            }
            else if (murder.GetComponent<FakeMeleeTeammate>() != null)
            {
                FakeMeleePlayer player = FMPlayers[2];
                player.FinalKill(murder, killedPlayer, c);
            }
		}

		public override void OnLoadFinish ()
		{
			gameManager.OnStartGame ();
		}

		public override void OnCloseGame ()
		{

			// Leaving before the end counts the hero currently on the field as lost. The bound
			// check covers an index already past the roster, and Contains keeps the hero from
			// being added twice. Example: quitting with index 1 of 3 adds roster entry 1.
			if (!GameManager.ins.gameIsOver)
			{
				var FMPlayers = FakeMeleePlayer.mineIns.GetAllFakeMeleePlayers();
				FakeMeleePlayer player = FMPlayers[0];
				if (player.teamInfo.Heros.Count > CurrentHeroIndex && !player.deadHeros.Contains (player.teamInfo.Heros [CurrentHeroIndex]))
				{
					player.deadHeros.Add (player.teamInfo.Heros [CurrentHeroIndex]);
				}
			}
		}

		public override void OnStartGame ()
		{
			// Runs on GameManager, so the coroutine is tied to that object and not to this
			// component.
			gameManager.StartCoroutine (StartGame ());
        }

		IEnumerator StartGame ()
		{
			// Holds the game for the intro: help is shown, one second passes, the intro effect
			// plays, and after another second play starts and help closes, about two seconds in
			// all.
			gameManager.HoldGame ();
			uiInterface.ShowPlayUI (true);
		
			UI.HelpRootController.instance.InitHelp(UI.HelpType.Shield);
			UI.HelpRootController.instance.ShowHelp();

			yield return new WaitForSeconds (1f);

			GameObject.Instantiate ((GameObject)Singleton<GameObjectManager>.Ins.daluandouEffect);

			yield return new WaitForSeconds (1f);

            gameManager.gameStarted = true;
			gameManager.ResumeHoldGame ();

			UI.HelpRootController.instance.CloseHelp();
		}

		/// <summary>
		/// Win and time-up only hold the game here; the results are reported in the matching Delay
		/// overrides.
		/// </summary>
		public override void GameWin(CharacterCom c)
		{
			HoldGame ();
		}

		public override void GameWinDelay ()
		{
			// WinnerUnion 0 is set alongside the Alliance report, and GameFailDelay sets 1, so 0
			// marks the local side as the winner.
			FakeMeleePlayer.WinnerUnion = 0;
			GameClient.Client.Game.GameWin (GameClient.PlayerStats.Union.Alliance);
		}

		public override void GameFailDelay ()
		{
			FakeMeleePlayer.WinnerUnion = 1;
			Client.Game.GameFail ();
		}

		public override void GameTimeUp ()
		{
			HoldGame ();
		}

		public override void GameTimeUpDelay ()
		{
			GameClient.Client.Game.GameTimeUp ();
		}
	}
}
