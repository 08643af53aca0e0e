/*
 * Runs an arena battle as the game mode that GameManager drives. Awake records the static instance
 * and casts the mode's UI to IArenaUI. Start preloads each distinct hero and enemy prefab, places
 * the team and the first enemy group, and sets up combo skills, the enemy artifact and artifact
 * skills. GameEvent spawn and death callbacks then move the fight on: a spawned enemy gets a
 * health bar, a dead enemy leaves the tracked list and the last one wins the game, and the
 * controlled hero's death hands control to the first living hero or fails the game. GameManager
 * calls the win, fail and time-up hooks, then their Delay counterparts, which report the result to
 * Client.Game.
 */
using System.Collections.Generic;
using GameClient;
using UnityEngine;

namespace Game
{
    public class GameModeArena : GameModeBase
    {
        static GameModeArena ins;

        public IArenaUI uiInterface;
        /// <summary>
        /// Filled by Start from the first enemy group and shrunk by OnArenaEnemyDead; reaching zero
        /// entries is the win condition.
        /// </summary>
        protected List<ArenaEnemy> enemies;

        public static GameModeArena Ins
        {
            private set { ins = value; }
            get { return ins; }
        }

        public override float SkillCdReduce
        {
            get
            {
                // Fixed at 0.5 for every skill in this mode, whatever the hero or level.
                return 0.5f;
            }
        }

        //------- 生命周期

        public override void Awake()
        {
            base.Awake();
            Ins = this;

            // The as cast yields null when the mode's UI does not implement IArenaUI, and Start's
            // first UI call would then throw.
            uiInterface = gameUIInterface as IArenaUI;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Ins = null;
        }

        public override void Start()
        {
            //Just activate the UI
            uiInterface.ShowPlayUI(true);

            DamageStatis = new DamageStatis();

            // The round starts with the client's time limit; GameManager.Update counts it down and
            // calls GameTimeUp at zero.
            gameManager.AreaTime = GameClient.Client.Game.TimeLimit;

            Singleton<GameEvent>.Ins.OnCharacterDead += OnCharacterDead;
            Singleton<GameEvent>.Ins.OnCharacterSpawn += OnCharacterSpawn;

            LevelData level = GameClient.Client.Game.MapInfo.LevelData;
            TeamInfo team = Client.Game.GameInfo.Team;

            // Collects distinct prefab names so each is preloaded once; two enemies and a hero
            // sharing one prefab add a single entry.
            List<string> prefabList = new List<string>();
            foreach (EnemyGroup enemyGroup in level.EnemyGroups)
            {
                foreach (EnemyDef def in enemyGroup.Enemys)
                {
                    if (!prefabList.Contains(def.HeroData.Prefab))
                    {
                        prefabList.Add(def.HeroData.Prefab);
                    }
                }
            }

            foreach (HeroInfo hero in team.Heros)
            {
                // Empty team slots are null and are skipped here and when spawning.
                if (hero == null)
                {
                    continue;
                }
                if (!prefabList.Contains(hero.Data.Prefab))
                {
                    prefabList.Add(hero.Data.Prefab);
                }
            }

            // Must run before the InsCharacterFromPreload calls below, which instantiate from
            // these preloaded prefabs.
            CharacterManager.LoadPreloadPrefabs(prefabList);

            //Spawn Hero
            Transform playerTrans = Singleton<ArenaSpawn>.Ins.playerSpawn;
            for (int i = 0; i < team.Heros.Count; ++i)
            {
                if (team.Heros[i] == null)
                {
                    continue;
                }

                // The slot index i, not a count of spawned heroes, picks the position and is
                // passed to CreateHero, so a hero keeps its slot's place even when earlier slots
                // are empty.
                GameObject obj = CharacterManager.InsCharacterFromPreload(team.Heros[i].Data.Prefab, Hero.GetPositionByType(playerTrans, i), playerTrans.rotation);
                Hero.CreateHero(obj, team.Heros[i], i);
            }

            //Spawn Enemy
            enemies = ArenaEnemy.SpawnArenEnemy(Singleton<ArenaSpawn>.Ins.enemySpawn, level.EnemyGroups[0].Enemys, false);

            LTHCamera.instance.SetAngleY(Client.Game.MapInfo.LevelData.EnemyGroups[0].Camera, false);
            LTHCamera.instance.SetTarget(Hero.heros[0], false);

            UIInterface.ToggleAutoAttack(true);
            // With the player controller off and auto attack on, heroes fight without manual
            // input.
            Singleton<PlayerController>.Ins.enabled = false;
            // Returns null when the team has no combo skill, and then no team skill UI is set up.
            CharacterSkillSlot ss = SetTeamSkill(team.ComboSkill, false);
            if(ss != null)
            {
                uiInterface.InitTeamSkill(ss);
                ss.isActive = true;
            }

            if(level.EnemyGroups[0].Team != null)
            {
                CharacterSkillSlot es = SetTeamSkill(level.EnemyGroups[0].Team.ComboSkill, true);
                if(es != null)
                {
                    uiInterface.InitEnemyComboSkill(es);
                    es.isActive = true;
                }
            }

            // Only these three modes set EnemyArtifact here; any other mode leaves the client's
            // current value in place.
            switch(gameManager.GameMode)
            {
                case global::GameClient.GameMode.Arena:
                    Client.Game.EnemyArtifact = Client.Arena.ArenaInfo.EnemyPlayer.Artifact;
                    break;
                case global::GameClient.GameMode.GuildAcross:
                    Client.Game.EnemyArtifact = Client.Me.Guild.GuildAcrossFight.GuildAcrossFightInfo.EnemyPlayer.Artifact;
                    break;
                case global::GameClient.GameMode.Mine:
                    Client.Game.EnemyArtifact = Client.Mine.CurrentMine.CurrentOwner.Artifact;
                    break;
            }
            // Runs after EnemyArtifact is set, so the enemy artifact skill sees this match's
            // opponent.
            SpawnArtifactSkill();
            SpawnEnemyArtifactSkill();
        }

        /// <summary>
        /// Builds a TeamSkillSlot for a combo skill and returns it, or null when there is no combo;
        /// the union passed to SkillInfo is chosen from the side that casts and the skill's
        /// affectUnionType.
        /// </summary>
        CharacterSkillSlot SetTeamSkill(ComboSkillInfo comboSkillInfo, bool isEnemy)
        {
            if(comboSkillInfo == null)
            {
                return null;
            }


            string prefab = comboSkillInfo.Data.Skill.Prefab;
            SkillBase combo = GameObjectUtility.LoadSkillFromUpdate(prefab);
            // Mathf.Pow(2, 1) is 2, so union starts as the flag value 2.
            CharacterUnion union = (CharacterUnion)((int)Mathf.Pow(2, (float)1));
            if (isEnemy)
            {
                // For the enemy side the bitwise complement sets every other bit: ~2 is -3.
                union = (CharacterUnion)(~(int)union);
             }
            // A skill that affects enemies flips again, so a player skill ends at ~2 and an enemy
            // skill ends back at 2.
            if (combo.affectUnionType == AffectUnionType.Enemy) { union = (CharacterUnion)(~(int)union); }

            TeamSkillSlot teamskill = new TeamSkillSlot();
            teamskill.InitData(comboSkillInfo.Skill, -1, null);
            teamskill.skillObject = combo;
            SkillInfo data = new SkillInfo(teamskill.args, union);
            teamskill.skillInfo = data;

            // Passive skills are spawned at once; active ones are only returned to the caller.
            if (teamskill.isPassive)
            {
                teamskill.Spawn();
            }

            return teamskill;
        }
        

        void OnCharacterSpawn(System.Type type, CharacterCom characterCom)
        {
            // Only ArenaEnemy spawns matter here; other character types are ignored.
            if(type == typeof(ArenaEnemy))
            {
                OnArenaEnemySpawn(characterCom as ArenaEnemy);
            }
        }

        //------- Achieve

        void OnArenaEnemySpawn(ArenaEnemy e)
        {
            // Uses the same index and flag as HeroDied in OnArenaEnemyDead, so the bar and the
            // death marker address the same enemy slot.
            uiInterface.InitHeroHpProgress(e.index, e.characterHealth, true);
        }

        void OnCharacterDead(System.Type type, CharacterCom c, CharacterCom murderer)
        {
            if(type == typeof(Hero))
            {
                OnHeroDead(c, murderer);
            }
            else if(type == typeof(ArenaEnemy))
            {
                OnArenaEnemyDead(c, murderer);
            }
        }

        void OnHeroDead(CharacterCom com, CharacterCom murderer)
        {
            Hero hero = com as Hero;
            // A dead hero that is not controlled changes nothing here.
            if(hero.isControled)
            {
                bool find = false;
                // Scans slots in order and gives control and the camera to the first non-null hero
                // whose health is alive.
                for (int i = 0; i < Hero.heros.Length; i++)
                {
                    Hero next = Hero.heros[i];
                    if (next != null && next.characterHealth.isAlive)
                    {
                        find = true;
                        //设置控制权
                        next.SetControled();
                        //设置锁定
                        LTHCamera.instance.SetTarget(next, false);
                        break;
                    }
                }
                if(!find)
                {
                    // GameManager ignores this when the game is already over.
                    gameManager.GameFail();
                }
            }
        }

        void OnArenaEnemyDead(CharacterCom com, CharacterCom murderer)
        {
            uiInterface.HeroDied((com as ArenaEnemy).index, true);
            enemies.Remove((com as ArenaEnemy));
            // When the last tracked enemy dies the game is won, and that enemy is passed on as the
            // camera target.
            if (enemies.Count == 0)
            {
                GameManager.ins.GameWin(com as ArenaEnemy);
            }
        }
        public override void OnLoadFinish()
        {
            // Goes through the manager, which calls this mode's OnStartGame to mark the game
            // started and release the hold.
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

            // c is null when GameWin was called without a character, and the camera then keeps its
            // target.
            if(c != null)
            {
                LTHCamera.instance.SetTarget(c, true);
            }


            LTHCamera.instance.lookAtForward = false;
            // Plays the manager's time-scale and FOV curves over their set durations.
            TimeScaleTween.StartAnimation(gameManager.timeScaleCurve, gameManager.timeScaleTime);
            FOVTween.StartAnimation(gameManager.fovCurve, gameManager.fovTime);
        }

        public override void GameWinDelay()
        {
            // Returns the camera from the last enemy to the controlled hero before the result is
            // reported.
            LTHCamera.instance.SetTarget(Hero.currentControledHero, true);
            LTHCamera.instance.lookAtForward = true;

            Client.Game.GameWin(3);
        }

        public override void GameFail()
        {
            HoldGame();

            LTHCamera.instance.lookAtForward = false;

            TimeScaleTween.StartAnimation(gameManager.timeScaleCurve, gameManager.timeScaleTime);
            FOVTween.StartAnimation(gameManager.fovCurve, gameManager.fovTime);
            // Failure adds the luminance curve to the same time-scale and FOV animations used on a
            // win.
            LTHLuminanceHolder.ins.StartAnim(gameManager.failCurve, gameManager.failCurveTime, false);
        }

        public override void GameFailDelay()
        {
            Client.Game.GameFail();
        }

        public override void GameTimeUp()
        {
            // Time-up only holds the game, with no camera or tween effects.
            HoldGame();
        }

        public override void GameTimeUpDelay()
        {
            Client.Game.GameTimeUp();
        }
    }

}
