/*
 * Runs a campaign level as a chain of enemy waves laid out along a road line. Start preloads
 * prefabs, spawns the team at the road line's spawn point, applies level buffs and combo skills,
 * and opens the first wave. From then on the enemies list, roadLine.currentArea and the two wave
 * flags drive the loop: CheckWaveStart, run from Update, marks a wave as met, OnPassDoor releases
 * its enemies, and OnEnemyDead empties the list. When the list is empty, OnWaveFinish either opens
 * the next area or waits for the hold to lift and declares a win. Team chapters also save the
 * remaining enemy health fractions with SetBattleProcess or GetEnemyLifeToJson, and
 * SetEnemyLifeOnBattle restores them.
 */
using GameClient;
using UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace Game
{
    public class GameModeCampaign : GameModeBase
    {
        /// <summary>
        /// Assigned in Awake and cleared in OnDestroy, so it is null outside the component's
        /// lifetime.
        /// </summary>
        public static GameModeCampaign Ins { private set; get; }
        public ICampaignUI uiInterface;
        /// <summary>
        /// Starts at 3 and drops by one for every hero death in OnHeroDead, including heroes the
        /// player is not controlling. GameWinDelay passes the value on as the result, and nothing
        /// here stops it from going below zero.
        /// </summary>
        private XPlugin.Security.AntiCheatValue.cint levelStar = 3;
        /// <summary>
        /// Holds the live enemies of the current wave. SetRoadLineEnemy replaces it and OnEnemyDead
        /// removes from it; an empty list means the wave is over.
        /// </summary>
        public List<Enemy> enemies;
        /// <summary>
        /// One group per area, indexed the same way as roadLine.currentArea.
        /// </summary>
        public EnemyGroup[] enemygroups;
        private RoadLineDef roadLine;
        public RoadLineDef RoadLine
        {
            get { return roadLine; }
        }
        /// <summary>
        /// Set once CheckWaveStart finds a hostile within reach for the current wave, and reset to
        /// false whenever a new wave is opened.
        /// </summary>
        private bool _alreadyMeetThisWave;
        private bool _forceMoveAfterWave;
        /// <summary>
        /// The setter has side effects. True sends every hero running at RunToNextSpeed toward the
        /// next area with auto pathing on; false restores each hero's original speed but leaves
        /// auto pathing as it is.
        /// </summary>
        public bool ForceMoveAfterWave
        {
            private set
            {
                _forceMoveAfterWave = value;
                if (value)
                {
                    // The auto-walk indicator is changed only when the player's own auto-path
                    // setting is off.
                    if (!gameManager.AutoFindPath)
                    {
                        uiInterface.ShowAutoWalk(true);
                    }
                    foreach (Hero hero in Hero.heros)
                    {
                        if (hero != null)
                        {
                            hero.characterControl.ChangeMoveSpeed(GameClient.Client.Game.RunToNextSpeed, true);
                            // Start and OnWaveFinish both set this property before calling
                            // OpenNext, so this reads the marker one past the area that is current
                            // at that moment.
                            hero.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, roadLine.roadLineEnemys[roadLine.currentArea + 1].transform.position);
                            // In this branch value is true, so the expression always gives true.
                            hero.characterAi.AutoFindPath = value || gameManager.AutoFindPath;
                        }
                    }
                }
                else
                {
                    if (!gameManager.AutoFindPath)
                    {
                        uiInterface.ShowAutoWalk(false);
                    }
                    foreach (Hero hero in Hero.heros)
                    {
                        if (hero != null)
                        {
                            hero.characterControl.ChangeMoveSpeed(hero.characterControl.originMoveSpeed, true);
                        }
                    }
                }
            }
            get
            {
                return _forceMoveAfterWave;
            }
        }

        public override void Awake()
        {
            base.Awake();
            Ins = this;
            // The as cast yields null when the base UI is not an ICampaignUI, and every later
            // uiInterface call would then throw.
            uiInterface = gameUIInterface as ICampaignUI;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Ins = null;
        }

        public override void Start()
        {
            uiInterface.ShowPlayUI(true);
            DamageStatis = new DamageStatis();
            // The area timer begins at the level's time limit; OnPassDoor resets it and
            // OnWaveFinish pauses it.
            gameManager.AreaTime = Client.Game.TimeLimit;
            Singleton<GameEvent>.Ins.OnCharacterDead += OnCharacterDead;
            LevelData levelData = Client.Game.MapInfo.LevelData;
            TeamInfo teamInfo = Client.Game.GameInfo.Team;
            enemygroups = levelData.EnemyGroups;

            // Collects the prefab of every enemy in every group plus each non-null hero, so the
            // instantiation below and the later waves can draw from the preload. Duplicates are
            // not filtered out here.
            List<string> preloadlist = new List<string>();
            foreach (EnemyGroup group in enemygroups)
            {
                foreach (EnemyDef enemyDef in group.Enemys)
                {
                    preloadlist.Add(enemyDef.HeroData.Prefab);
                }
            }
            foreach (HeroInfo info in teamInfo.Heros)
            {
                if (info != null)
                {
                    preloadlist.Add(info.Data.Prefab);
                }
            }
            CharacterManager.LoadPreloadPrefabs(preloadlist);

            RoadLineManager.ins.ChooseRoadLine(levelData.RoadLine);
            roadLine = RoadLineManager.ins.currentRoadLine;
            Transform spawn = roadLine.spawn.transform;

            // The slot index i is passed to both the spawn position and CreateHero, so each hero
            // keeps its team slot, and null slots leave gaps.
            for (int i = 0; i < teamInfo.Heros.Count; i++)
            {
                if (teamInfo.Heros[i] != null)
                {
                    GameObject hero = CharacterManager.InsCharacterFromPreload(teamInfo.Heros[i].Data.Prefab, Hero.GetPositionByType(spawn, i), spawn.rotation);
                    Hero.CreateHero(hero, teamInfo.Heros[i], i);
                }
            }

            // The camera angle comes from the first group, matching the first area that is opened
            // below.
            LTHCamera.instance.SetAngleY(Client.Game.MapInfo.LevelData.EnemyGroups[0].Camera, false);
            LTHCamera.instance.SetTarget(Hero.heros[0], false);

            var levelBuff = Client.Game.MapData.LevelBuff;
            foreach (var item in levelBuff)
            {
                string path = item.Data.Prefab;

                SkillBase skillObject = GameObjectUtility.LoadSkillFromUpdate(path);

                // Mathf.Pow(2, 1) gives 2f, which is cast to int 2, so the mask starts as the
                // single flag with value 2. When the skill affects enemies, ~ flips the mask to
                // every other bit.
                CharacterUnion union = (CharacterUnion)(int)Mathf.Pow(2, 1);
                if (skillObject.affectUnionType == AffectUnionType.Enemy)
                    union = ~union;

                // The array is sized by the buff's parameter count, and each nullable parameter is
                // copied by index.
                float?[] buffArgs = new float?[item.GetEffectParamCount()];
                for (int i = 0; i < buffArgs.Length; i++)
                {
                    buffArgs[i] = item.GetEffectParam(i);
                }
                SkillInfo skillSlot = new SkillInfo(buffArgs, union);
                SkillBase.SpawnSkill(skillObject, skillSlot, false);
            }

            // Must come before OpenNext, because the setter reads the marker for currentArea + 1.
            ForceMoveAfterWave = true;
            _alreadyMeetThisWave = false;
            roadLine.gameObject.SetActive(true);
            SetRoadLineEnemy(roadLine.OpenNext(enemygroups), roadLine.currentArea);
            // UpdateWave receives a 1-based wave number, so area 0 is shown as wave 1.
            uiInterface.UpdateWave(roadLine.currentArea + 1);
            if (Boss.bossList.Count != 0)
            {
                uiInterface.ShowBossHP(Boss.bossList[0].enmeyCom.enemyDef, Boss.bossList[0].characterHealth);
            }
            // The player's combo skill goes to the UI and is activated. The enemy team's skill
            // from the first group is registered with isEnemy set and gets no UI.
            CharacterSkillSlot togetherSkillSlot = SetTeamSkill(teamInfo.ComboSkill, false);
            if (togetherSkillSlot != null)
            {
                uiInterface.InitTeamSkill(togetherSkillSlot);
                togetherSkillSlot.isActive = true;
            }

            if (levelData.EnemyGroups[0].Team != null)
            {
                SetTeamSkill(levelData.EnemyGroups[0].Team.ComboSkill, true);
            }

            SpawnArtifactSkill();
        }

        /// <summary>
        /// Builds a slot for a team combo skill and returns null when there is none. The union
        /// starts at flag 2 and is flipped once for an enemy team and once more for a skill that
        /// affects enemies. For example, an enemy team's skill that affects enemies flips twice and
        /// ends back at 2. Passive skills spawn at once, while active ones are only returned so the
        /// caller can wire them up.
        /// </summary>
        private CharacterSkillSlot SetTeamSkill(ComboSkillInfo comboSkillInfo, bool isEnemy)
        {
            if (comboSkillInfo == null)
            {
                return null;
            }
            string path = comboSkillInfo.Data.Skill.Prefab;
            SkillBase skillObject = GameObjectUtility.LoadSkillFromUpdate(path);
            CharacterUnion union = (CharacterUnion)(int)Mathf.Pow(2, 1);
            if (isEnemy)
            {
                union = ~union;
            }
            if (skillObject.affectUnionType == AffectUnionType.Enemy)
                union = ~union;

            TeamSkillSlot togetherSkillSlot = new TeamSkillSlot();
            togetherSkillSlot.InitData(comboSkillInfo.Skill, -1, null);
            togetherSkillSlot.skillObject = skillObject;
            SkillInfo skillSlot = new SkillInfo(togetherSkillSlot.args, union);
            togetherSkillSlot.skillInfo = skillSlot;
            if (togetherSkillSlot.isPassive)
            {
                togetherSkillSlot.Spawn();
            }
            return togetherSkillSlot;
        }

        /// <summary>
        /// The type must equal typeof(Hero) or typeof(Enemy) exactly; any other type is ignored.
        /// </summary>
        private void OnCharacterDead(System.Type type, CharacterCom characterCom, CharacterCom murderer)
        {
            if (type == typeof(Hero))
            {
                OnHeroDead(characterCom, murderer);
            }
            else if (type == typeof(Enemy))
            {
                OnEnemyDead(characterCom, murderer);
            }
        }

        private void OnEnemyDead(CharacterCom e, CharacterCom murderer)
        {
            Enemy enemy = e as Enemy;

            // The reward is computed by the client layer from the enemy definition and gives both
            // the dropped items and the gold shown here.
            GameReward reward = Client.Game.OnKillEnemy(enemy.enemyDef);

            DropItem.ShowDropItem(reward.DroppedItems, Camera.main.WorldToScreenPoint(enemy.transform.position));

            ParticleSystem coinEffect = Pool.SpawnEffect(Singleton<GameObjectManager>.Ins.coinEffectPrefab, enemy.characterSkill.mountPointsDic[MountPointType.Head].position, Quaternion.Euler(-90, 0, 0)).GetComponent<ParticleSystem>();
            // One particle is emitted per 4 gold, capped at 40. For example, 100 gold emits 25
            // particles and 400 gold emits 40.
            coinEffect.Emit(Mathf.Clamp((int)reward.GoldReward / 4, 0, 40));
            uiInterface.GetCoin((int)reward.GoldReward);

            enemies.Remove(enemy);

            // Killing the last enemy closes the wave. That enemy is passed on as the place where
            // potions spawn.
            if (enemies.Count == 0)
            {
                OnWaveFinish(enemy, roadLine.currentArea);
            }
        }

        /// <summary>
        /// Deaths after game over are ignored. Any other death costs a star, but only the death of
        /// the controlled hero moves control, to the first living hero in array order. If no hero
        /// is alive, the game fails, so the death of a hero the player is not controlling never
        /// triggers a failure here.
        /// </summary>
        private void OnHeroDead(CharacterCom c, CharacterCom murderer)
        {
            if (gameManager.gameIsOver)
            {
                return;
            }
            Hero hero = c as Hero;
            levelStar--;
            if (hero.isControled)
            {
                bool findActive = false;
                for (int i = 0; i < Hero.heros.Length; i++)
                {
                    Hero nextHero = Hero.heros[i];
                    if (nextHero != null && nextHero.characterHealth.isAlive)
                    {
                        findActive = true;
                        nextHero.SetControled();

                        LTHCamera.instance.SetTarget(nextHero, true);
                        uiInterface.SelectHero(nextHero.index);
                        break;
                    }
                }
                if (!findActive)
                {
                    gameManager.GameFail();
                }
            }
        }

        public override void PauseGame()
        {
            // Time is never frozen in team chapters; in other modes the time scale goes to 0.
            if (Client.Game.Mode == GameMode.Campaign && UIInfo.ShowChapterType == CampaignType.Team)
            {
                return;
            }
            Time.timeScale = 0;
        }

        public override void ResumeGame()
        {
            if (Client.Game.Mode == GameMode.Campaign && UIInfo.ShowChapterType == CampaignType.Team)
            {
                return;
            }
            // Restores the manager's configured time scale rather than 1.
            Time.timeScale = gameManager.TimeScale;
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

        /// <summary>
        /// Holds the game and plays the slow-motion and field-of-view tweens around the character
        /// given. GameWinDelay later reports the result.
        /// </summary>
        public override void GameWin(CharacterCom c)
        {
            HoldGame();
            LTHCamera.instance.SetTarget(c, true);
            LTHCamera.instance.lookAtForward = false;
            TimeScaleTween.StartAnimation(gameManager.timeScaleCurve, gameManager.timeScaleTime);
            FOVTween.StartAnimation(gameManager.fovCurve, gameManager.fovTime);
        }

        public override void GameWinDelay()
        {
            LTHCamera.instance.SetTarget(Hero.currentControledHero, true);
            LTHCamera.instance.lookAtForward = true;
            // The remaining star count is reported as the result of the win.
            Client.Game.GameWin((int)levelStar);
        }

        public override void GameFail()
        {
            HoldGame();
            LTHCamera.instance.lookAtForward = false;
            TimeScaleTween.StartAnimation(gameManager.timeScaleCurve, gameManager.timeScaleTime);
            FOVTween.StartAnimation(gameManager.fovCurve, gameManager.fovTime);
            // Unlike a win, a failure also runs the luminance fade and leaves the camera target
            // unchanged.
            LTHLuminanceHolder.ins.StartAnim(gameManager.failCurve, gameManager.failCurveTime, false);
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

        /// <summary>
        /// Stores the new wave's enemies and broadcasts their transforms with the wave index. In
        /// team chapters it then applies the saved health fractions. An empty wave is finished at
        /// once, which opens the next area through OnWaveFinish, so consecutive empty areas chain
        /// together, and emptyArea counts each one after its nested call returns.
        /// </summary>
        private void SetRoadLineEnemy(List<Enemy> enemies, int index)
        {
            this.enemies = enemies;
            Transform[] enemyTransforms = new Transform[this.enemies.Count];
            for (int i = 0; i < this.enemies.Count; i++)
            {
                enemyTransforms[i] = this.enemies[i].transform;
            }
            Client.EventMgr.SendEvent(EventEnum.GameScene_CreateMonsters, Client.Game.Mode, Client.Game.MapData.MapID, index, enemyTransforms);

            if (Client.Game.Mode == GameMode.Campaign && UIInfo.ShowChapterType == CampaignType.Team)
            {
                GuildCampaignInfo guildInfo = (GuildCampaignInfo)UIInfo.BattleLevel;
                SetEnemyLifeOnBattle(guildInfo.EnemyLifePer, enemies, index);
            }
            if (enemies.Count == 0)
            {
                OnWaveFinish(null, roadLine.currentArea);
                emptyArea++;
            }
        }

        private int emptyArea = 0;
        /// <summary>
        /// Runs when the heroes pass a door into area waveCount. The timer restarts everywhere
        /// except team chapters, and it resumes in every case.
        /// </summary>
        public void OnPassDoor(int waveCount, DoorCloseTrigger door)
        {
            if (Client.Game.Mode == GameMode.Campaign && UIInfo.ShowChapterType != CampaignType.Team)
            {
                gameManager.ResetTimer();
            }
            gameManager.ResumeTimer();
            gameManager.NotInBattle = false;
            LTHCamera.instance.SetAngleY(Client.Game.MapInfo.LevelData.EnemyGroups[waveCount].Camera, true);
            // Each call consumes one counted empty area while more than one is pending. With
            // emptyArea at 2, the first call lowers it to 1 and returns; later calls go on,
            // because 1 is not greater than 1.
            if (emptyArea > 1)
            {
                emptyArea--;
                return;
            }

            foreach (var enemy in enemies)
            {
                // Clears bit doorMask from each enemy agent's area mask and switches on auto
                // pathing. For example, doorMask 3 clears the bit with value 8.
                enemy.characterControl.agent.areaMask &= ~(1 << door.doorMask);
                enemy.characterAi.AutoFindPath = true;
            }
            // Forced movement ends here only if the heroes have already come within reach of this
            // wave.
            if (_alreadyMeetThisWave)
                ForceMoveAfterWave = false;
            foreach (var hero in Hero.heros)
            {
                if (hero != null)
                {
                    hero.characterState.ProcessEvent(CharacterFSM.Event.Reach_position, null);
                }
            }
            if (Boss.bossList.Count != 0)
            {
                uiInterface.ShowBossHP(Boss.bossList[0].enmeyCom.enemyDef, Boss.bossList[0].characterHealth);
            }
        }

        /// <summary>
        /// Pauses the timer and marks the team as out of battle. The level ends when the next index
        /// equals the group count, or when the last group has null or no enemies, whatever wave has
        /// just ended. For example, with 3 groups, finishing index 1 gives 2, which is not equal to
        /// 3, so area 2 opens if it has enemies.
        /// </summary>
        private void OnWaveFinish(CharacterCom lastCharacter, int waveCount)
        {
            gameManager.PauseTimer();
            gameManager.NotInBattle = true;
            Client.EventMgr.SendEvent(EventEnum.GameScene_EndWave, Client.Game.Mode, Client.Game.MapData.MapID, waveCount);
            int nextWaveCount = waveCount + 1;
            if (enemygroups.Length == nextWaveCount || enemygroups[enemygroups.Length - 1].Enemys == null || enemygroups[enemygroups.Length - 1].Enemys.Length == 0)
            {
                roadLine.enabled = false;
                gameManager.StartCoroutine(AfterStoryGameWin(lastCharacter));
            }
            else
            {
                ForceMoveAfterWave = true;
                _alreadyMeetThisWave = false;
                SetRoadLineEnemy(roadLine.OpenNext(enemygroups), nextWaveCount);
                // nextWaveCount is 0-based, so one more is added for the wave number shown.
                uiInterface.UpdateWave(nextWaveCount + 1);
                // lastCharacter is null when the wave started empty, so no potions spawn then.
                if (lastCharacter != null)
                {
                    foreach (var hero in Hero.heros)
                    {
                        if (hero != null && hero.characterHealth.isAlive)
                            PotionHp.Spawn(lastCharacter, hero);
                    }

                }
            }
        }

        /// <summary>
        /// Checks the hold flag once per frame and calls GameWin a single time after the hold
        /// lifts. It runs on the gameManager's coroutine host.
        /// </summary>
        private IEnumerator AfterStoryGameWin(CharacterCom lastCharacter)
        {
            while (true)
            {
                if (!gameManager.holdGame)
                {
                    GameManager.ins.GameWin(lastCharacter);
                    break;
                }
                yield return null;
            }
        }

        public override void OnAutoFindPathChange(bool value)
        {
            // While heroes are being forced forward, changes to auto-path are ignored, since the
            // setter already turned auto pathing on.
            if (ForceMoveAfterWave)
                return;
            base.OnAutoFindPathChange(value);
        }

        public override void OnAutoUseSkillChange(bool value)
        {
            // During forced movement the auto-walk indicator is shown when auto skills are
            // switched off and hidden when they are switched on.
            if (ForceMoveAfterWave)
            {
                if (value == false)
                    uiInterface.ShowAutoWalk(true);
                else
                    uiInterface.ShowAutoWalk(false);
            }
            base.OnAutoUseSkillChange(value);
        }

        public override void Update()
        {
            base.Update();
            CheckWaveStart();
            // Each frame out of battle removes debuffs and keeps heroes at the run-to-next speed.
            if (gameManager.NotInBattle)
            {
                foreach (var hero in Hero.heros)
                {
                    if (hero != null)
                    {
                        hero.characterBuff.RemoveDebuff();
                        hero.characterControl.ChangeMoveSpeed(Client.Game.RunToNextSpeed, true);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the hostile closest to the controlled hero across every union list. The wave
        /// counts as met when that distance is below the hero's attack radius plus the target's
        /// skin radius; for example, 2 + 0.5 means within 2.5. Forced movement ends here only while
        /// in battle, and after the wave is met the method returns early until the next wave resets
        /// the flag.
        /// </summary>
        private void CheckWaveStart()
        {
            if (_alreadyMeetThisWave)
            {
                return;
            }
            float minDistance = float.PositiveInfinity;
            Hero centerHero = Hero.currentControledHero;
            Dictionary<CharacterUnion, List<CharacterCom>> dict = CharacterManager.GetAllEnemy(centerHero);
            CharacterCom lastCharacterCom = null;
            foreach (List<CharacterCom> coms in dict.Values)
            {
                foreach (CharacterCom item in coms)
                {
                    float distance = Vector3.Distance(item.transform.position, centerHero.transform.position);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        lastCharacterCom = item;
                    }
                }
            }
            if (lastCharacterCom != null && minDistance < (centerHero.characterAttack.attackRadius + lastCharacterCom.characterHealth.skinRadius))
            {
                _alreadyMeetThisWave = true;
                if (!gameManager.NotInBattle)
                    ForceMoveAfterWave = false;
                Client.EventMgr.SendEvent(EventEnum.GameScene_StartWave, Client.Game.Mode, Client.Game.MapData.MapID, RoadLineDef.currentRoadline.currentArea);
            }
        }
        
        /// <summary>
        /// Returns one array per group. Past groups are empty, the current group holds [HeroData
        /// ID, hp/maxhp] for each living enemy, and later groups hold [ID, 1]. full becomes false
        /// only through a living enemy in the current wave; otherwise an empty array is returned
        /// even when later groups remain.
        /// </summary>
        public JArray GetEnemyLifeToJson()
        {
            bool full = true;
            JArray allEnemyLifes = new JArray();
            int curWave = roadLine.currentArea;
            for (int i = 0; i < enemygroups.Length; i++)
            {
                JArray groupLife = new JArray();
                if (i == curWave)
                {
                    List<Enemy> enemies = this.enemies;
                    if (enemies != null)
                    {
                        foreach (Enemy enemy in enemies)
                        {
                            float hp = enemy.c.characterHealth.HP;
                            float maxhp = enemy.c.characterHealth.HPMax;
                            if (hp > 0)
                            {
                                JArray lifes = new JArray();
                                lifes.Add(enemy.enemyDef.HeroData.ID);
                                lifes.Add(hp / maxhp);
                                groupLife.Add(lifes);
                                full = false;
                            }
                        }
                    }
                }
                else if (i > curWave)
                {
                    int count = enemygroups[i].Enemys.Length;
                    for (int j = 0; j < count; j++)
                    {
                        EnemyDef[] enemyIds = enemygroups[i].Enemys;
                        JArray lifes = new JArray();
                        lifes.Add(enemyIds[j].ID);
                        lifes.Add(1f);
                        groupLife.Add(lifes);
                    }
                }
                allEnemyLifes.Add(groupLife);
            }
            if (full)
            {
                return new JArray();
            }

            return allEnemyLifes;
        }

        /// <summary>
        /// Walks the groups the same way into dictionaries and counts the living enemies of the
        /// current wave plus every enemy of later waves. Dictionary.Add throws when a key repeats
        /// within one group.
        /// </summary>
        public void SetBattleProcess()
        {
            bool full = true;
            int enemyCount = 0;
            List<Dictionary<int, float>> enemyLifePer = new List<Dictionary<int, float>>();
            int curWave = roadLine.currentArea;
            for (int i = 0; i < enemygroups.Length; i++)
            {
                Dictionary<int, float> groupLife = new Dictionary<int, float>();
                if (i == curWave)
                {
                    List<Enemy> enemies = this.enemies;
                    if (enemies != null)
                    {
                        foreach (Enemy enemy in enemies)
                        {
                            if (enemy.c.characterHealth.HP > 0)
                            {
                                enemyCount++;
                                groupLife.Add(enemy.enemyDef.HeroData.ID, enemy.c.characterHealth.HP / enemy.c.characterHealth.HPMax);
                                full = false;
                            }
                        }
                    }
                }
                else if (i > curWave)
                {
                    int count = enemygroups[i].Enemys.Length;
                    enemyCount += count;
                    for (int j = 0; j < count; j++)
                    {
                        EnemyDef[] enemyIds = enemygroups[i].Enemys;
                        groupLife.Add(enemyIds[j].ID, 1);

                    }
                }
                enemyLifePer.Add(groupLife);
            }

            if (full)
            {
                // With nothing left alive in the current wave, the rank is 3, the saved fractions
                // are cleared, and the guild chapter moves on to the next campaign.
                Client.Game.GameInfo.ClearRank = 3;
                ((GuildCampaignInfo)UIInfo.BattleLevel).EnemyLifePer.Clear();
                Client.Campaign.CurrentGuildChapter.curCampInfo = (GuildCampaignInfo)(object)Client.Campaign.CurrentGuildChapter.curCampInfo.NextCampaign;
            }
            else
            {
                int maxStar = ((GuildCampaignInfo)UIInfo.BattleLevel).CurMaxStar;
                ((GuildCampaignInfo)UIInfo.BattleLevel).EnemyLifePer = enemyLifePer;
                // Integer division sets the rank. For example, maxStar 10 with 4 enemies left
                // gives (6 * 3) / 10 = 1.
                Client.Game.GameInfo.ClearRank = ((maxStar - enemyCount) * 3) / maxStar;
            }
        }
        
        /// <summary>
        /// An empty saved list leaves every enemy at full health. Otherwise the fractions stored
        /// for curWave are applied by HeroData ID; for example, HPMax 800 at 0.25 becomes 200 HP.
        /// Enemies whose ID is missing keep their current health.
        /// </summary>
        public void SetEnemyLifeOnBattle(List<Dictionary<int, float>> enemyLifePer, List<Enemy> enemies, int curWave)
        {
            if (enemyLifePer.Count == 0)
            {
                return;
            }
            Dictionary<int, float> curWaveEnemy = enemyLifePer[curWave];
            for (int i = 0; i < enemies.Count; i++)
            {
                Enemy enemy = enemies[i];
                int key = enemy.enemyDef.HeroData.ID;
                if (curWaveEnemy.ContainsKey(key))
                {
                    enemy.c.characterHealth.SetHPSafe(enemy.c.characterHealth.HPMax * curWaveEnemy[key]);
                }
            }
        }
    }
}
