/*
 * Runs one glory battle against EnemyPlayer. StartGame, GameWin and GameFail each queue a WsClient
 * pack that carries the season and the enemy's PlayerID. Each sends it to "GloryCross" when the
 * cross function is unlocked, otherwise to "Glory". A successful start snapshots scores, loads the
 * current glory data and fills the enemy group. It then registers this object as
 * Client.Game.MapInfo and starts the scene. Win and fail replies update the score and grade and
 * raise Game_Glory_End with the result.
 */
using System;
using Mono.Data.Sqlite;
using System.Collections.Generic;
using XPlugin.Data.SQLite;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient
{
    public class GloryInfo:MapInfo
    {
        public TeamInfo BattleTeam;
        public GloryEnemy EnemyPlayer;
        //开始战斗前保存的分，用于录像
        public int OldScore;
        //开始战斗前保存历史最高分用于录像
        public int OldHistroyScore;
        public SortedList<int, GloryChestInfo> Chests;
        

        /// <summary>
        /// "as" yields null whenever _data is not GloryData, so this is null until StartGame's
        /// reply has assigned _data.
        /// </summary>
        public new GloryData Data { get { return _data as GloryData; } }

        /// <summary>
        /// No map data is passed to the base; BattleTeam starts as an empty team.
        /// </summary>
        public GloryInfo()
            : base(null)
        {
            BattleTeam = new TeamInfo();
        }

        
        /// <summary>
        /// EnemyPlayer must be set before this call, because its PlayerID is copied into the
        /// request when the pack is built.
        /// </summary>
        public override void StartGame(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        Client.Glory.TodayPlayedTimes = pack.Msg[0].AsInt();
                        OldScore = Client.Glory.Score;
                        OldHistroyScore = Client.Glory.HistroyScore;

                        // This must run before InitEnemy and before Data.SceneName is read below.
                        _data = Client.Glory.GetCurrentGlory();
                        InitEnemy();
                        InitDrop();

                        Client.Game.MapInfo = this;

                        Client.Game.Mode = GameMode.Glory;
                        Client.Game.IsOnline = false;   //不保存在线战斗
                        Client.Game.GameInfo.Team = Client.Glory.Team;

                        Client.EventMgr.SendEvent(EventEnum.Game_Glory_Start);
                        Client.Game.StartGame(Data.SceneName);
                    }
                },
                M = Client.Glory.GetCrossFunc().Unlocked ? "GloryCross" : "Glory",
                A = "Start",
                P = new JArray 
                {
                    Client.Glory.season,
                    EnemyPlayer.PlayerID,
                }
            });
        }
        public override void GameWin(Action<bool> onDone = null)
        {
            // The parameters are built now, so the grade sent is the one held before this battle.
            // It is recomputed in the callback.
            WsClient.Ins.AddPack(new PackItem
            {
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // Msg[0] is the new score. The history best is replaced when it is unset
                        // (zero or less) or is exceeded; for example, a history of 0 and a new
                        // score of 120 gives 120.
                        Client.Glory.Score = pack.Msg[0].AsInt();
                        Client.Glory.GetGrade(Client.Glory.Score);  //有变动需要计算段位
                        //记录历史最高分
                        if (Client.Glory.HistroyScore <= 0 || Client.Glory.Score > Client.Glory.HistroyScore)
                            Client.Glory.HistroyScore = Client.Glory.Score;
                        Client.EventMgr.SendEvent(EventEnum.Game_Glory_End,true);
                    }
                },
                M = Client.Glory.GetCrossFunc().Unlocked ? "GloryCross" : "Glory",
                A = "Win",
                P = new JArray 
                {
                    Client.Glory.season,
                    EnemyPlayer.PlayerID,
                    Client.Glory.Grade.Value,
                }
            });
        }
        public override void GameFail(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // Unlike a win, a loss leaves HistroyScore unchanged and sends false with
                        // the end event.
                        Client.Glory.Score = pack.Msg[0].AsInt();
                        Client.Glory.GetGrade(Client.Glory.Score);  //有变动需要计算段位
                        Client.EventMgr.SendEvent(EventEnum.Game_Glory_End,false);
                    }
                },
                M = Client.Glory.GetCrossFunc().Unlocked ? "GloryCross" : "Glory",
                A = "Fail",
                P = new JArray 
                {
                    Client.Glory.season,
                    EnemyPlayer.PlayerID,
                    Client.Glory.Grade.Value,
                }
            });
        }

        /// <summary>
        /// Auto fight is never offered in glory battles.
        /// </summary>
        public override bool CanAutoFight
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Kills give no gold and no items in this mode.
        /// </summary>
        protected override int GetKillGoldReward(EnemyDef enemyDef)
        {
            return 0;
        }
        protected override List<ItemData> GetKillDropItems(EnemyDef enemyDef)
        {
            return new List<ItemData> { };
        }

        public override void InitEnemy()
        {
            Client.Glory.EnemyPlayers.Team.MakeExtraEffect();

            // Heroes come from Client.Glory.EnemyPlayers after MakeExtraEffect. Empty slots are
            // removed, so a five-slot team with two nulls yields three enemy defs, all placed in
            // group 0.
            var heros = new List<HeroInfo>(Client.Glory.EnemyPlayers.Team.Heros);
            heros.RemoveAll(el => (el == null));
            LevelData.EnemyGroups[0].Enemys = new EnemyDef[heros.Count];
            for(int i=0;i<heros.Count;i++)
            {
                var EnemyDef = new EnemyDef();
                EnemyDef.HeroInfo = heros[i];
                EnemyDef.ID = EnemyDef.HeroInfo.Data.ID;
                EnemyDef.Rank = EnemyDef.HeroInfo.Rank;
                EnemyDef.Rating = EnemyDef.HeroInfo.Rating;
                EnemyDef.Level = EnemyDef.HeroInfo.Level;

                LevelData.EnemyGroups[0].Enemys[i] = EnemyDef;
            }

            // The group's team comes from this EnemyPlayer, not from Client.Glory.EnemyPlayers.
            LevelData.EnemyGroups[0].Team = EnemyPlayer.Team;
        }
        public override void InitDrop()
        {
        }
    }
}
