/*
 * Runs a glory match of up to three heroes against up to three enemies. Start preloads each
 * distinct hero and enemy prefab, places up to three heroes and up to three enemies from the
 * level's first enemy group, and subscribes to the global spawn and death events. From then on,
 * deaths drive the match through OnHeroDead and OnArenaEnemyDead. These use the slot counters
 * CurrentHeroIndex and CurrentEnemyIndex to bring in the next combatant in the fallen one's UI
 * slot. The match fails when TotalHero reaches zero and is won when the enemies list empties; the
 * win, fail and time-up overrides hold the game before their Delay variants report the result to
 * GameClient.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Game
{
    public class GameModeGlory : GameModeBase
    {
        /// <summary>
        /// Fixed at 0.5 for this mode.
        /// </summary>
        public override float SkillCdReduce
        {
            get
            {
                return 0.5f;
            }
        }
        /// <summary>
        /// Set in Awake by an as-cast, so it is null when the scene's UI does not implement
        /// IGloryUI; Start and the death handlers call it without a check.
        /// </summary>
        public IGloryUI uiInterface;
        static GameModeGlory ins;
        /// <summary>
        /// Points at the live instance only between Awake and OnDestroy; the private setter keeps
        /// those two methods as the only writers.
        /// </summary>
        public static GameModeGlory Ins
        {
            private set { ins = value; }
            get { return ins; }
        }

        public override void Awake()
        {
            base.Awake();
            Ins = this;
            uiInterface = gameUIInterface as IGloryUI;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Ins = null;
        }

        /// <summary>
        /// Enemies currently on the field: filled by SpawnGloryEnemy in Start, shrunk and refilled
        /// in OnArenaEnemyDead, and its becoming empty is the win condition.
        /// </summary>
        List<ArenaEnemy> enemies;

        GameClient.TeamInfo teamInfo;
        GameClient.LevelData levelData;
        public override void Start()
        {
            uiInterface.ShowPlayUI(true);
            uiInterface.ChangeIntergral(0, 0);
            uiInterface.ChangeIntergral(1, 0);
            DamageStatis = new DamageStatis();

            gameManager.AreaTime = GameClient.Client.Game.TimeLimit;
            Singleton<GameEvent>.Ins.OnCharacterDead += OnCharacterDead;
            Singleton<GameEvent>.Ins.OnCharacterSpawn += OnCharacterSpawn;


            levelData = GameClient.Client.Game.MapInfo.LevelData;
            teamInfo = GameClient.Client.Game.GameInfo.Team;

            // Counts every non-null team slot, not just the first three; OnHeroDead decrements it
            // once per death and fails the game at zero.
            TotalHero = teamInfo.Heros.Where(x => x != null).Count();


            // Collects distinct prefab names so each is loaded once before any
            // InsCharacterFromPreload call below.
            List<string> preload = new List<string>();
            foreach (GameClient.EnemyGroup group in levelData.EnemyGroups)
            {
                for (int i = 0; i < group.Enemys.Length; i++)
                {
                    if (!preload.Contains(group.Enemys[i].HeroData.Prefab))
                    {
                        preload.Add(group.Enemys[i].HeroData.Prefab);
                    }
                }
            }

            for (int i = 0; i < teamInfo.Heros.Count; i++)
            {
                if (teamInfo.Heros[i] != null)
                {
                    if (!preload.Contains(teamInfo.Heros[i].Data.Prefab))
                    {
                        preload.Add(teamInfo.Heros[i].Data.Prefab);
                    }
                }
            }

            CharacterManager.LoadPreloadPrefabs(preload);
            UnityEngine.Transform heroSpawn = Singleton<ArenaSpawn>.Ins.playerSpawn;
            // Places at most the first three team slots, each at its own offset from the player
            // spawn; a null slot leaves its position empty.
            for (int i = 0; i < 3; i++)
            {
                if (i >= teamInfo.Heros.Count)
                {
                    break;
                }
                if (teamInfo.Heros[i] == null)
                {
                    continue;
                }
                UnityEngine.GameObject o = CharacterManager.InsCharacterFromPreload(teamInfo.Heros[i].Data.Prefab, Hero.GetPositionByType(heroSpawn, i), heroSpawn.rotation);
                Hero hero = Hero.CreateHero(o, teamInfo.Heros[i], i);
            }
            // Marks slot 2 as the last one used, so the first replacement searched in OnHeroDead
            // starts at slot 3 even if fewer than three heroes were placed.
            CurrentHeroIndex = 2;


            // Only EnemyGroups[0] is used here and in OnArenaEnemyDead; checkHP false spawns every
            // def regardless of its life value.
            enemies = SpawnGloryEnemy(Singleton<ArenaSpawn>.Ins.enemySpawn, levelData.EnemyGroups[0].Enemys, false);
            // Same convention as CurrentHeroIndex: defs 0 to 2 are on the field, and the next
            // enemy death brings in def 3.
            CurrentEnemyIndex = 2;


            LTHCamera.instance.SetAngleY(GameClient.Client.Game.MapInfo.LevelData.EnemyGroups[0].Camera, false);
            LTHCamera.instance.SetTarget(Hero.heros[0], false);

            UIInterface.ToggleAutoAttack(true);
            // Turns auto attack on and disables the PlayerController component for the match.
            Singleton<PlayerController>.Ins.enabled = false;

            GameClient.Client.Game.EnemyArtifact = GameClient.Client.Glory.GloryInfo.EnemyPlayer.Artifact;
            SpawnArtifactSkill();
            SpawnEnemyArtifactSkill();
        }



        /// <summary>
        /// Ignores every spawn type but ArenaEnemy, whose health is bound to the UI bar of its slot
        /// index.
        /// </summary>
        void OnCharacterSpawn(Type type, CharacterCom characterCom)
        {
            if (type == typeof(ArenaEnemy))
            {
                OnGloryEnemySpawn(characterCom as ArenaEnemy);
            }
        }

        void OnGloryEnemySpawn(ArenaEnemy e)
        {
            uiInterface.InitHeroHpProgress(e.index, e.characterHealth, true);
        }

        void OnCharacterDead(System.Type type, CharacterCom c, CharacterCom murderer)
        {
            if (type == typeof(Hero))
            {
                OnHeroDead(c, murderer);
            }
            else if (type == typeof(ArenaEnemy))
            {
                OnArenaEnemyDead(c, murderer);
            }
        }

        /// <summary>
        /// Retargets the camera to the first living hero in Hero.heros, counts the death in score
        /// slot 1, then brings in the next non-null team slot under the dead hero's slot index.
        /// </summary>
        void OnHeroDead(CharacterCom com, CharacterCom murderer)
        {
            for (int i = 0; i < Hero.heros.Length; i++)
            {
                Hero hero = Hero.heros[i];
                if (hero != null && hero.characterHealth.isAlive)
                {
                    LTHCamera.instance.SetTarget(hero, false);
                    break;
                }
            }

            HeroDiedNum++;
            uiInterface.ChangeIntergral(1, HeroDiedNum);

            //spawn next hero
            CurrentHeroIndex++;
            // Skips empty team slots; e.g. with five slots and slot 3 null, the first death moves
            // CurrentHeroIndex from 2 to 3 and then on to 4.
            while (CurrentHeroIndex < teamInfo.Heros.Count && teamInfo.Heros[CurrentHeroIndex] == null)
            {
                CurrentHeroIndex++;
            }
            Hero h = com as Hero;
            int index = h.index;
            bool hasMore = false;

            // Decremented on every death whether or not a replacement appears, so with four
            // non-null heroes the fourth death triggers GameFail.
            TotalHero--;
            if (CurrentHeroIndex < teamInfo.Heros.Count)
            {
                UnityEngine.Transform playerSpawn = Singleton<ArenaSpawn>.Ins.playerSpawn;
                // Replacements appear at the spawn point itself, not at the slot offset used in
                // Start.
                UnityEngine.GameObject o = CharacterManager.InsCharacterFromPreload(teamInfo.Heros[CurrentHeroIndex].Data.Prefab, playerSpawn.position, playerSpawn.rotation);
                Hero hero = Hero.CreateHero(o, teamInfo.Heros[CurrentHeroIndex], index);
                uiInterface.SetHeroInfo(teamInfo.Heros[CurrentHeroIndex], index, false);
            }

            if (TotalHero > 0)
            {
                hasMore = true;
            }
            if (!hasMore)
            {
                gameManager.GameFail();
            }
        }

        int HeroDiedNum;

        /// <summary>
        /// Counts the kill in score slot 0, marks the dead enemy's UI slot and reuses that slot for
        /// the next def in group 0.
        /// </summary>
        void OnArenaEnemyDead(CharacterCom com, CharacterCom murderer)
        {
            EnemyDiedNum++;
            uiInterface.ChangeIntergral(0, EnemyDiedNum);

            ArenaEnemy e = com as ArenaEnemy;
            uiInterface.HeroDied(e.index, true);
            enemies.Remove(e);

            CurrentEnemyIndex++;
            // Example: a group of five defs spawns 0 to 2 in Start; the first two deaths bring in
            // defs 3 and 4, after which deaths only shrink the list.
            if (CurrentEnemyIndex < levelData.EnemyGroups[0].Enemys.Length)
            {
                UnityEngine.Transform enemySpawn = Singleton<ArenaSpawn>.Ins.enemySpawn;
                ArenaEnemy arenaEnemy = ArenaEnemy.CreateArenaEnemy(enemySpawn.position, enemySpawn.rotation, levelData.EnemyGroups[0].Enemys[CurrentEnemyIndex]);
                // Inherits the dead enemy's index so it takes over the same UI slot.
                arenaEnemy.index = e.index;
                enemies.Add(arenaEnemy);
                uiInterface.SetHeroInfo(levelData.EnemyGroups[0].Enemys[CurrentEnemyIndex].HeroInfo, arenaEnemy.index, true);
            }

            // Replacements are added before this check, so the list empties only after every def
            // has been brought in and killed.
            if (enemies.Count == 0)
            {
                //enemy die
                GameManager.ins.GameWin(e);
            }

        }

        private int TotalHero;
        private int EnemyDiedNum;

        int CurrentHeroIndex;
        int CurrentEnemyIndex;


        /// <summary>
        /// 角斗场enemy所有东西加载完成
        /// </summary>
        public override void OnLoadFinish()
        {
            // Starts the match as soon as loading finishes, with no further wait.
            gameManager.OnStartGame();
        }

        /// <summary>
        /// 在角斗场开始游戏，等同于角斗场敌人进入
        /// </summary>
        public override void OnStartGame()
        {
            gameManager.gameStarted = true;

            gameManager.ResumeHoldGame();
        }

        /// <summary>
        /// First stage of a win: holds the game, points the camera at the given character when one
        /// is passed, and starts the time-scale and FOV tweens; GameWinDelay reports the result
        /// afterwards.
        /// </summary>
        public override void GameWin(CharacterCom c)
        {
            HoldGame();

            if (c != null)
            {
                LTHCamera.instance.SetTarget(c, true);
            }
            LTHCamera.instance.lookAtForward = false;
            TimeScaleTween.StartAnimation(gameManager.timeScaleCurve, gameManager.timeScaleTime);
            FOVTween.StartAnimation(gameManager.fovCurve, gameManager.fovTime);
        }

        public override void GameWinDelay()
        {
            // Restores the controlled-hero target and the forward look that GameWin changed, then
            // reports the win to GameClient.
            LTHCamera.instance.SetTarget(Hero.currentControledHero, true);
            LTHCamera.instance.lookAtForward = true;
            GameClient.Client.Game.GameWin(3);
        }

        /// <summary>
        /// Same hold and tweens as GameWin, but keeps the current camera target and adds a
        /// luminance animation driven by failCurve.
        /// </summary>
        public override void GameFail()
        {
            HoldGame();
            LTHCamera.instance.lookAtForward = false;
            TimeScaleTween.StartAnimation(gameManager.timeScaleCurve, gameManager.timeScaleTime);
            FOVTween.StartAnimation(gameManager.fovCurve, gameManager.fovTime);
            LTHLuminanceHolder.ins.StartAnim(gameManager.failCurve, gameManager.failCurveTime, false);
        }

        public override void GameFailDelay()
        {
            GameClient.Client.Game.GameFail();
        }

        public override void GameTimeUp()
        {
            // Only holds the game; GameTimeUpDelay reports the time-up to GameClient.
            HoldGame();
        }

        public override void GameTimeUpDelay()
        {
            GameClient.Client.Game.GameTimeUp();
        }

        public override void PauseGame()
        {
            // Freezes Unity time entirely; ResumeGame restores gameManager.TimeScale rather than
            // 1.
            UnityEngine.Time.timeScale = 0;
        }

        public override void ResumeGame()
        {
            UnityEngine.Time.timeScale = gameManager.TimeScale;
        }

        /// <summary>
        /// 挑战赛生成敌人
        /// </summary>
        /// <param name="spawnPoint"></param>
        /// <param name="enemyDefs"></param>
        /// <returns></returns>
        public static List<ArenaEnemy> SpawnGloryEnemy(UnityEngine.Transform spawnPoint, GameClient.EnemyDef[] enemyDefs, bool checkHP)
        {
            // An empty def array asks GameManager for an immediate win, and the loop below then
            // returns an empty list.
            if (enemyDefs == null || enemyDefs.Length == 0)
            {
                GameManager.ins.GameWin(null);
            }

            List<ArenaEnemy> enemies = new List<ArenaEnemy>();
            UnityEngine.Vector3 pos = new UnityEngine.Vector3();
            // Spawns at most the first three defs, one per slot index.
            for (int i = 0; i < 3; i++)
            {
                if (i >= enemyDefs.Length)
                {
                    break;
                }
                // With checkHP, a def whose ConquestEnemyLife is zero or less is skipped and its
                // slot index stays unused.
                if (checkHP && enemyDefs[i].HeroInfo.ConquestEnemyLife <= 0)
                {
                    continue;
                }

                // Slot 0 stands three units in front of the spawn point, slot 1 three units to its
                // left and slot 2 three units to its right, all with the spawn rotation.
                switch (i)
                {
                    case 0:
                        pos = spawnPoint.position + spawnPoint.forward * 3;
                        break;
                    case 1:
                        pos = spawnPoint.position - spawnPoint.right * 3;
                        break;
                    case 2:
                        pos = spawnPoint.position + spawnPoint.right * 3;
                        break;
                }
                ArenaEnemy enemy = ArenaEnemy.CreateArenaEnemy(pos, spawnPoint.rotation, enemyDefs[i]);
                enemies.Add(enemy);
                enemy.index = i;
                // Also registered in the static ArenaEnemy.arenaEnemies table under its slot
                // index.
                ArenaEnemy.arenaEnemies[i] = enemy;
                enemy.characterHealth.dropAfterDeath = true;
            }
            return enemies;
        }
    }
}
