using System.Collections;
using System.Collections.Generic;
using Game;
using GameClient;
using UnityEngine;

namespace Tutorial
{
    /// <summary>
    /// 新手教学关：沿路线逐区刷出敌人，清完全部区域胜利；可跳过(直接按胜利结束)
    /// </summary>
    public class GameModeTutorial : GameModeBase
    {
        public static GameModeTutorial Ins { private set; get; }

        EnemyGroup[] enemygroups;
        RoadLineDef roadLine;
        List<Enemy> enemies = new List<Enemy>();

        public override void Awake()
        {
            base.Awake();
            Ins = this;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Singleton<GameEvent>.Ins.OnCharacterDead -= OnCharacterDead;
            Ins = null;
        }

        public override void Start()
        {
            gameUIInterface.ShowPlayUI(true);
            DamageStatis = new DamageStatis();
            gameManager.AreaTime = Client.Game.TimeLimit;
            Singleton<GameEvent>.Ins.OnCharacterDead += OnCharacterDead;

            LevelData levelData = Client.Game.MapInfo.LevelData;
            TeamInfo teamInfo = Client.Game.GameInfo.Team;
            enemygroups = levelData.EnemyGroups;

            List<string> prefabs = new List<string>();
            foreach (EnemyGroup group in enemygroups)
            {
                foreach (EnemyDef enemyDef in group.Enemys)
                {
                    prefabs.Add(enemyDef.HeroData.Prefab);
                }
            }
            foreach (HeroInfo info in teamInfo.Heros)
            {
                if (info != null)
                {
                    prefabs.Add(info.Data.Prefab);
                }
            }
            CharacterManager.LoadPreloadPrefabs(prefabs);

            RoadLineManager.ins.ChooseRoadLine(levelData.RoadLine);
            roadLine = RoadLineManager.ins.currentRoadLine;
            Transform spawn = roadLine.spawn.transform;
            for (int i = 0; i < teamInfo.Heros.Count; i++)
            {
                if (teamInfo.Heros[i] != null)
                {
                    GameObject go = CharacterManager.InsCharacterFromPreload(teamInfo.Heros[i].Data.Prefab, Hero.GetPositionByType(spawn, i), spawn.rotation);
                    Hero.CreateHero(go, teamInfo.Heros[i], i);
                }
            }

            LTHCamera.instance.SetAngleY(levelData.EnemyGroups[0].Camera, false);
            LTHCamera.instance.SetTarget(Hero.heros[0], false);

            StartCoroutine(SpawnNextArea(0.5f));
        }

        IEnumerator SpawnNextArea(float delayTime)
        {
            while (gameManager.holdGame)
            {
                yield return null;
            }
            gameManager.NotInBattle = false;
            yield return new WaitForSeconds(delayTime);
            enemies = roadLine.OpenNext(enemygroups);
            foreach (Enemy enemy in enemies)
            {
                enemy.characterAi.AutoFindPath = true;
            }
        }

        void OnCharacterDead(System.Type type, CharacterCom c, CharacterCom murderer)
        {
            if (gameManager.gameIsOver)
            {
                return;
            }
            if (type == typeof(Enemy))
            {
                foreach (Enemy enemy in enemies)
                {
                    if (enemy.characterHealth.isAlive)
                    {
                        return;
                    }
                }
                gameManager.NotInBattle = true;
                int next = roadLine.currentArea + 1;
                if (next >= enemygroups.Length || next >= roadLine.roadLineEnemys.Length || enemygroups[next].Enemys == null || enemygroups[next].Enemys.Length == 0)
                {
                    gameManager.GameWin(c);
                }
                else
                {
                    StartCoroutine(SpawnNextArea(2f));
                }
            }
            else if (type == typeof(Hero))
            {
                foreach (Hero hero in Hero.heros)
                {
                    if (hero != null && hero.characterHealth.isAlive)
                    {
                        if ((c as Hero).isControled)
                        {
                            hero.SetControled();
                            LTHCamera.instance.SetTarget(hero, true);
                            gameUIInterface.SelectHero(hero.index);
                        }
                        return;
                    }
                }
                gameManager.GameFail();
            }
        }

        /// <summary>
        /// 跳过教学：直接按胜利结束
        /// </summary>
        public void SkipTutorial()
        {
            if (gameManager.gameIsOver)
            {
                return;
            }
            gameManager.GameWin(Hero.currentControledHero);
        }

        public override void OnLoadFinish()
        {
            gameManager.OnStartGame();
        }

        public override void OnStartGame()
        {
            gameManager.gameStarted = true;
            gameManager.ResumeHoldGame();
        }

        public override void GameWin(CharacterCom c)
        {
            HoldGame();
            LTHCamera.instance.SetTarget(c, true);
            LTHCamera.instance.lookAtForward = false;
        }

        public override void GameWinDelay()
        {
            Client.Game.GameWin(3);
        }

        public override void GameFail()
        {
            HoldGame();
            LTHCamera.instance.lookAtForward = false;
        }

        public override void GameFailDelay()
        {
            Client.Game.GameFail();
        }

        public override void GameTimeUp()
        {
            HoldGame();
        }

        public override void GameTimeUpDelay()
        {
            Client.Game.GameTimeUp();
        }
    }
}
