/*
 * Runs the world boss and guild boss scene, where the local player and other players' heroes fight
 * one shared boss. Awake picks the server module and the ModeName that prefixes every request and
 * RPC name. Start preloads prefabs and sends an EnterRoom request. Only when that request succeeds
 * does it spawn the local player, the boss, the players already in the room and the active buffs,
 * and register the enter and leave RPCs. Death events are routed to the player that owns the hero.
 * Closing the game or running out of time moves unsent client damage into the buffer, reports it
 * through BattleOver and sends LeaveRoom.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameClient;
using System.Linq;
using XPlugin.Data.Json;

namespace Game
{
    //这个类用来管理场景的内容
    //包括场景里的怪假数据
    //怪的刷怪逻辑 等等
    //比如冒险里面就有一个AdventureManger的脚本来进行管理
    //因为每个玩法可能相差很多 具体的逻辑也不同 所以每种玩法对应一个脚本来管理具体内容
    //每个场景一定要且只能有一个此脚本(如果不是结算场景就放在gameManager身上 结算场景放在result身上)
    public class GameModeFakeWorldBoss : GameModeBase
    {
        public string ModeName;
        /// <summary>
        /// Static access to the live mode: set in Awake and cleared in OnDestroy, so it is null
        /// outside this scene.
        /// </summary>
        public static GameModeFakeWorldBoss Ins { private set; get; }
        public IWorldBossUI uiInterface;
        public FakeWorldBoss Boss;
        public EnemyDef bossEnemyDef;
        public BossData worldBossData;
        public BossInfo worldBossInfo;
        public ModBoss mod;
        /// <summary>
        /// Keyed by PlayerID. Each Add is preceded by a ContainsKey check and a check against the
        /// local ID, so an ID appears at most once and the local player never appears here.
        /// </summary>
        public Dictionary<string, FakeWorldBossPlayer> OtherPlayer = new Dictionary<string, FakeWorldBossPlayer>();
        public FakeWorldBossPlayer MinePlayer;
        /// <summary>
        /// Skills spawned by UpdateWorldBossBuffs, kept so the next refresh can despawn them before
        /// spawning the new set.
        /// </summary>
        private List<SkillBase> buffs = new List<SkillBase>();

        //override是说这个函数是重写父类(GameModeBase)中的
        //因为需要有特殊用途 所以需要重写

        public override void Awake()
        {
            base.Awake();
            GameManager.IsOnline = false;
            Ins = this;
            uiInterface = gameUIInterface as IWorldBossUI;
            // For any other game mode, mod and ModeName stay unset, and ModeName is later used as
            // the request module and the RPC name prefix.
            if (gameManager.GameMode == GameMode.WorldBoss)
            {
                mod=Client.WorldBoss;
                ModeName = "WorldBoss";
            }
            else if (gameManager.GameMode == GameMode.GuildBoss)
            {
                mod = Client.GuildBoss;
                ModeName = "GuildBoss";
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Ins = null;
        }

        //游戏开始的时候被自动调用
        //我们可以在这里判定一切的一切
        override public void Start()
        {
            CharacterSkill.extraSkillUseDistance = 3f;
            Singleton<GameEvent>.Ins.OnCharacterDead += OnCharacterDead;
            worldBossData = Client.Game.MapData as BossData;
            worldBossInfo = Client.Game.MapInfo as BossInfo;
            // The round timer comes from the boss info's time before close, not from a fixed
            // length.
            gameManager.AreaTime = worldBossInfo.TimeBeforeClose;


            var levelData = Client.Game.MapInfo.LevelData;
            var teamInfo = Client.Game.GameInfo.Team;
            var enemyGroups = levelData.EnemyGroups;
            // The boss is taken as the first enemy of the first group, so an empty group list or
            // an empty first group would throw here.
            bossEnemyDef = enemyGroups[0].Enemys[0];
            var heroPerfab = new List<string>();
            foreach (var enemyGroup in enemyGroups)
            {
                foreach (var enemyDef in enemyGroup.Enemys)
                {
                    heroPerfab.Add(enemyDef.HeroData.Prefab);
                }
            }
            foreach (var heroInfo in teamInfo.Heros)
            {
                if(heroInfo!=null)  heroPerfab.Add(heroInfo.Data.Prefab);
            }
            // Prefabs for every enemy and every non-null team hero are loaded before anything is
            // spawned in the EnterRoom callback.
            CharacterManager.LoadPreloadPrefabs(heroPerfab);

            var jArray = new JArray();
            jArray.Add(worldBossInfo.ID);
            // Finds the highest-level hero, whose ID is sent as the second parameter. The seed may
            // be null and is then replaced by the first non-null hero. The strict comparison keeps
            // the earlier hero on a tie, so levels 10, 25, 25 pick the first 25.
            var maxLevelHero = teamInfo.GetHero(0);
            foreach (var hero in teamInfo.Heros)
            {
                if (hero != null && (maxLevelHero == null || hero.Level.Level > maxLevelHero.Level.Level)) maxLevelHero = hero;
            }
            jArray.Add(maxLevelHero.Data.ID);
            WsClient.Ins.AddPack(new PackItem()
            {
                M = ModeName,
                A = "EnterRoom",
                P = jArray,
                CallBack = (pack) =>
                {
                    // On failure nothing is spawned, no buffs are applied and no RPCs are
                    // registered, so the scene stays empty.
                    if (!pack.Success) return;
                   
                    MinePlayer = new FakeWorldBossPlayer(Client.Me.PlayerID, Client.Me.Nickname, teamInfo.Heros.ToArray(), true);
                    MinePlayer.SpawnNextHero(false);
                    
                    Singleton<WorldBossRoadLine>.Ins.CreateBoss(bossEnemyDef);
                    
                    var playersArray = pack.Msg[0].AsArray();
                    //检查是否达到单个房间最多人数 房间最多人数只是指非boss的玩家数量
                    var roomMaxPlayer = Client.System.GetMiscValue<int>("Boss.RoomPlayer") - 1;
                    var count = roomMaxPlayer;
                    if (playersArray.Count < roomMaxPlayer)
                    {
                        count = playersArray.Count;
                    }

                    for (int i = 0; i < count; i++)
                    {
                        var playerToken = playersArray[i];
                        var playerJson = playerToken.AsObject();
                        var playerId = playerJson["PlayerID"].AsString();
                        //角色里的一个英雄信息
                        if (playerId == MinePlayer.PlayerId||OtherPlayer.ContainsKey(playerId))
                        {
                            continue;
                        }
                        var playerName = playerJson["PlayerName"].OptString(string.Empty);
                        
                        var playerHeroJson = playerJson["HeroInfo"].AsObject();
                        var playerTeamJson = playerJson["Team"].AsArray();
                        // Shuffles the team IDs in place inside the response JSON. Each position
                        // is swapped with a random position anywhere in the array, not only among
                        // the later ones.
                        for (int j = 0; j < playerTeamJson.Count; j++)
                        {
                            var randomIndex = UnityEngine.Random.Range(0, playerTeamJson.Count);
                            var switchToken = playerTeamJson[j];
                            playerTeamJson[j] = playerTeamJson[randomIndex];
                            playerTeamJson[randomIndex] = switchToken;
                        }

                        var playerHeroInfo = new HeroInfo(playerHeroJson);

                        // Every teammate is built from its own hero ID but reuses the rank,
                        // rating, level and experience of the single HeroInfo sent for that
                        // player.
                        var uiHeros = new HeroInfo[playerTeamJson.Count];
                        for (int j = 0; j < uiHeros.Length; j++)
                        {
                            uiHeros[j] = new HeroInfo(playerTeamJson[j].AsInt(), playerHeroInfo.Rank, playerHeroInfo.Rating, playerHeroInfo.Level.Level, playerHeroInfo.Level.Exp);
                        }

                        var heros = new FakeWorldBossPlayer(playerId, playerName, uiHeros, false);
                        OtherPlayer.Add(heros.PlayerId, heros);
                        heros.SpawnNextHero(true);
                    }

                    UpdateWorldBossBuffs();

                    base.SpawnArtifactSkill();

                    uiInterface.ShowPlayUI(true);
                    //WS服务器 收到事件回调
                    WsClient.Ins.RegisterRPC(ModeName + ".OnPlayerEnter", (array) =>
                    {
                        //检查是否达到单个房间最多人数 房间最多人数只是指非boss的玩家数量
                        if (OtherPlayer.Count >= roomMaxPlayer)
                        {
                            Debug.Log("有玩家进入，但是房间满了");
                            return;
                        }
                        var index = 0;
                        //如果是团队世界boss 先判断是不是玩家所在房间的玩家的进入
                        if (gameManager.GameMode == GameMode.WorldBoss)
                        {
                            var bossID = array[index++].AsInt();
                            if (bossID != worldBossInfo.ID)
                            {
                                Debug.Log("有玩家进入，但是场次不对");
                                return;
                            }
                        }
                        var playerId = array[index++].AsString();
                        if (playerId == MinePlayer.PlayerId||OtherPlayer.ContainsKey(playerId) )
                        {
                            return;
                        }
                        var playerName = array[index++].OptString();
                        var playerHero = new HeroInfo(array[index++].AsObject());
                        // Unlike the initial room list, this team array is used in the order
                        // received, without shuffling.
                        var playerTeam = array[index++].AsArray();
                        var uiHeros = new HeroInfo[playerTeam.Count];
                        for (int j = 0; j < uiHeros.Length; j++)
                        {
                            uiHeros[j] = new HeroInfo(playerTeam[j].AsInt(), playerHero.Rank, playerHero.Rating, playerHero.Level.Level, playerHero.Level.Exp);
                        }
                        var heros = new FakeWorldBossPlayer(playerId, playerName, uiHeros, false);
                        OtherPlayer.Add(heros.PlayerId, heros);
                        heros.SpawnNextHero(false);
                        Debug.Log("有玩家进入");
                    });
                    WsClient.Ins.RegisterRPC(ModeName + ".OnPlayerLeave", (array) =>
                    {
                        var index = 0;
                        //如果是团队世界boss 先判断是不是玩家所在房间的玩家离开
                        if (gameManager.GameMode == GameMode.WorldBoss)
                        {
                            var bossID = array[index++].AsInt();
                            if (bossID != worldBossInfo.ID)
                            {
                                Debug.Log("有玩家离开，但是场次不对,应该是" + worldBossInfo.ID + " 收到的:" + bossID);
                                return;
                            }
                        }
                        var playerId = array[index++].AsString();

                        if (OtherPlayer.ContainsKey(playerId))
                        {
                            var offlinePlayer = OtherPlayer[playerId];
                            // Leave runs before the entry is removed, so the player object can
                            // still act while it is being cleaned up.
                            offlinePlayer.Leave();
                            OtherPlayer.Remove(playerId);
                            Debug.Log("有玩家离开");
                        }
                        else
                        {
                            Debug.Log("有玩家离开,但是id不在列表中");
                        }

                    });
                }
            },false);
        }


        /// <summary>
        /// Dispatches on the dead character's type: Hero is the local player's hero and
        /// WorldBossOtherHero belongs to another player. Other types, the boss included, are
        /// ignored here.
        /// </summary>
        private void OnCharacterDead(Type type, CharacterCom c, CharacterCom murderer)
        {
            if (type == typeof(Hero))
            {
                OnHeroDead(c, murderer);
            }
            else if (type == typeof(WorldBossOtherHero))
            {
                OnOtherHeroDead(c, murderer);
            }
        }

        private void OnHeroDead(CharacterCom hero, CharacterCom murderer)
        {
            MinePlayer.OnHeroDead(murderer);
        }

        private void OnOtherHeroDead(CharacterCom hero, CharacterCom murderer)
        {
            foreach (var otherplayer in OtherPlayer.Values)
            {
                // Matches the dead component against each player's current hero and stops at the
                // first match. A death that matches no player is dropped.
                if (otherplayer.CurrentHero == hero.c)
                {
                    otherplayer.OnHeroDead(murderer);
                    break;
                }
            }
        }

        //在这个函数调用后 关卡开始倒数正式开始做准备
        public override void OnLoadFinish()
        {
            //倒数结束后正式开始
            gameManager.OnStartGame();
        }

        //在这个函数调用后 关卡开始正式开始
        public override void OnStartGame()
        {
            gameManager.gameStarted = true;
            gameManager.ResumeHoldGame();
        }

        //游戏结束的时候
        public override void OnCloseGame()
        {
            // Damage is only flushed while the local player is still fighting or waiting for a
            // hero cooldown, and only if the game is not already over. Otherwise only the RPCs are
            // removed and OnGameOver is called.
            if (MinePlayer != null && (MinePlayer.state == FakeWorldBossPlayer.State.Playing || MinePlayer.state == FakeWorldBossPlayer.State.WaitHeroCD))
            {
                if (!gameManager.gameIsOver)
                {
                    //此时的伤害没法记录到服务器 所以记录起来 下次进入时发送
                    //添加buffer前面加号 扣除伤害前面减号
                    long damage = MinePlayer.DamageOnClient;
                    MinePlayer.DamageOnClient -= damage;
                    MinePlayer.DamageOnBuffer += damage;
                    UnityEngine.Debug.Log("current damage" + damage);
                    worldBossInfo.BattleOver(damage, (b) => { Debug.Log("battle over"); });
                    var jArray = new JArray();
                    jArray.Add(worldBossInfo.ID);
                    WsClient.Ins.AddPack(new PackItem()
                    {
                        M = ModeName,
                        A = "LeaveRoom",
                        P = jArray,
                        CallBack = (pack) =>
                        {
                            Debug.Log("离开房间成功");
                        }
                    }, false);
                }
            }
            // Runs in every case, so enter and leave events sent after closing no longer reach
            // this mode's handlers.
            WsClient.Ins.RemoveRPC(ModeName + ".OnPlayerEnter");
            WsClient.Ins.RemoveRPC(ModeName + ".OnPlayerLeave");
            if (MinePlayer != null) MinePlayer.OnGameOver();
        }

        //游戏结束的时候
        public override void GameTimeUp()
        {
            // Falls back to 0 when no local player exists, for example when EnterRoom failed, so
            // BattleOver and LeaveRoom are still sent.
            long damage = MinePlayer != null ? MinePlayer.DamageOnClient : 0;
            if (MinePlayer != null)
            {
                MinePlayer.DamageOnClient -= damage;
                MinePlayer.DamageOnBuffer += damage;
            }
            UnityEngine.Debug.Log("current damage" + damage);
            worldBossInfo.BattleOver(damage, (b)=> { Debug.Log("battle over"); });
            var jArray = new JArray();
            jArray.Add(worldBossInfo.ID);
            WsClient.Ins.AddPack(new PackItem()
            {
                M = ModeName,
                A = "LeaveRoom",
                P = jArray,
                CallBack = (pack) =>
                {
                    Debug.Log("离开房间成功");
                }
            }, false);
            HoldGame();
        }

        //关闭游戏窗口的延时
        public override void GameTimeUpDelay()
        {
            Client.Game.GameTimeUp();
        }

        public void UpdateWorldBossBuffs()
        {
            // Despawns and clears the previous set first, so repeated calls replace the buffs
            // instead of stacking them.
            for(int i = 0; i < buffs.Count; i++)
            {
                buffs[i].Despawn();
            }
            buffs.Clear();
            for (int i = 0; i < worldBossInfo.ActiveBuffList.Count; i++)
            {
                var buffInfo = worldBossInfo.ActiveBuffList[i];
                var buffPath = buffInfo.Skill.Data.Prefab;
                var buffSkill = GameObjectUtility.LoadSkillFromUpdate(buffPath);
                // Pow(2, 1) is 2, so the cast always gives the CharacterUnion value 2.
                var union = (CharacterUnion)Mathf.FloorToInt(Mathf.Pow(2, 1));
                // One nullable slot per effect parameter, filled in index order from the buff's
                // skill.
                var values = new float?[buffInfo.Skill.GetEffectParamCount()];
                for(int j = 0;j< values.Length; j++)
                {
                    values[j] = buffInfo.Skill.GetEffectParam(j);
                }
                var buffSkillInfo = new SkillInfo(values, union);
                buffs.Add(SkillBase.SpawnSkill(buffSkill, buffSkillInfo, false));
            }
        }

    }
}
