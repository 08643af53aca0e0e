/*
 * Keeps the client-side state of a ranked glory arena: season, score, grade, chests, rank list,
 * the saved defence team, the current opponent and reward tiers. Every server call goes through
 * WsClient packs to the "GloryCross" module when the GloryCross function is unlocked, and to
 * "Glory" otherwise. InitData must run first, because it loads the grade, chest and reward tables
 * from SQLite that RefreshInfo, GetGrade and the reward lookups index into. RefreshInfo then fills
 * the season state from the server and, through SyncTeamInfo and SyncInfo, pushes the defence
 * team's heroes and battle point to the cross-server module when they differ. ResetInfo clears
 * per-player values, while ResetData drops the tables and the artifact event listener.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using XPlugin.Data.SQLite;
using Json = XPlugin.Data.Json;
using Mono.Data.Sqlite;
using UnityEngine;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    /// <summary>
    /// Per-player values (Team, Score, Grade, HistroyScore, EnemyPlayers) are cleared by ResetInfo.
    /// Table data (GloryList, GloryChestList, RewardList) is cleared by ResetData and reloaded only
    /// by InitData.
    /// </summary>
    public class ModGlory : ClientModule
    {
        public GloryInfo GloryInfo;

        /// <summary>
        /// The saved defence team as last known from the server; null until GetTeam or a successful
        /// SetTeam fills it, and SyncInfo does nothing while it is null.
        /// </summary>
        [NonSerialized]
        public TeamInfo Team;
        /// <summary>
        /// Score, Ranking and Grade use the anti-cheat cint type, and the arithmetic below converts
        /// them to and from int implicitly.
        /// </summary>
        public cint Score;
        public cint Ranking;
        /// <summary>
        /// One-based grade: the number of GloryList rows whose threshold the score has reached, so
        /// row Grade - 1 describes the current grade.
        /// </summary>
        public cint Grade;
        [NonSerialized]
        public string GradeName;
        public HeroIcon icon;
        // 数据库的max(score)
        [NonSerialized]
        public int HistroyScore;

        /// <summary>
        /// Season number sent as the parameter of BuyTicket, RefreshEnemy, GetLeaderBoard and
        /// GetBattleLog; it is overwritten by each successful RefreshInfo.
        /// </summary>
        [NonSerialized]
        public int season = 1;
        // 当前赛季的结束时间
        [NonSerialized]
        public long EndTime;

        /// <summary>
        /// Opponent from the last RefreshEnemy; StartGame copies it into GloryInfo, and ReleaseData
        /// or ResetInfo set it to null.
        /// </summary>
        public GloryEnemy EnemyPlayers;
        /// <summary>
        /// Kept parallel to the current grade's Chests list: a null chest row produces a null
        /// placeholder here, so positions still line up.
        /// </summary>
        public List<GloryChestInfo> GloryChests = new List<GloryChestInfo>();
        /// <summary>
        /// Chest rows keyed by ID; SortedList.Add throws on a duplicate ID while InitData is
        /// loading.
        /// </summary>
        protected SortedList<int, GloryChestData> GloryChestList = new SortedList<int, GloryChestData>();
        public List<GloryData> GloryList = new List<GloryData>();
        public List<GloryEnemy> RankList = new List<GloryEnemy>();
        /// <summary>
        /// Reward tiers in table order; the two reward lookups treat each Ranking as the worst rank
        /// that still earns that tier.
        /// </summary>
        public List<GloryReward> RewardList = new List<GloryReward>();


        #region Hotfix
        public SystemFunc GetFunc()
        {
            return Client.FuncMgr.GetFunc("Glory");
        }

        public SystemFunc GetCrossFunc()
        {
            return Client.FuncMgr.GetFunc("GloryCross");
        }

        public TeamInfo BattleTeam
        {
            get { return this.GloryInfo.BattleTeam; }
        }

        public int PlayLimit
        {
            get { return Client.System.GetMiscValue<int>("Glory.PlayLimit"); }
        }

        public bool IsOpen
        {
            get { return this.TimeBoforeClose > 0; }
        }

        /// <summary>
        /// Seconds left in the season, clamped to zero once EndTime has passed; IsOpen is true only
        /// while this value is positive.
        /// </summary>
        public int TimeBoforeClose
        {
            get
            {
                int timespan = 0;
                timespan = Math.Max(0, (int)(this.EndTime - Client.System.NowTimeStamp));
                return timespan;
            }
        }

        /// <summary>
        /// Zero while the season is still running. After EndTime, it counts down the cooldown: with
        /// CDTime 2 and a season that ended 3600 s ago, the result is 172800 - 3600 = 169200.
        /// </summary>
        public int TimeBeforeOpen
        {
            get
            {
                int timespan = 0;
                long now = Client.System.NowTimeStamp;
                if (this.EndTime <= now)
                {
                    timespan = Math.Max(0, (int)(this.EndTime + this.SeasonCD - now));
                }

                return timespan;
            }
        }

        /// <summary>
        /// Converts the configured cooldown in days into seconds, the same unit that EndTime and
        /// NowTimeStamp are compared in.
        /// </summary>
        public int SeasonCD
        {
            get
            {
                return Client.System.GetMiscValue<int>("Glory.CDTime") * 86400;
            }
        }

        /// <summary>
        /// Points still missing to reach the next grade, whose threshold is GloryList[Grade]. With
        /// thresholds 0/100/300 and score 150, Grade is 2 and the result is 300 - 150 = 150; at the
        /// top grade it returns 0.
        /// </summary>
        public int ScoreTip
        {
            get
            {
                if (this.Grade >= this.GloryList.Count) return 0;
                int score = (int)this.GloryList[this.Grade].Score;
                return score - this.Score;
            }
        }

        /// <summary>
        /// Throws if Grade is 0 or the table is empty; GetCurrentGlory below returns null instead
        /// when the table is empty.
        /// </summary>
        public GloryData CurrentGloryData
        {
            get
            {
                return this.GloryList[this.Grade - 1];
            }
        }

        public int PlayInterval
        {
            get { return Client.System.GetMiscValue<int>("Glory.PlayInterval"); }
        }

        public int TodayPlayedTimes
        {
            get { return Client.System.DailyValue["Glory_Played"].OptInt(0); }
            set { Client.System.DailyValue["Glory_Played"] = value; }
        }

        /// <summary>
        /// Clamped at zero so that a played count above the limit never shows a negative number of
        /// remaining plays.
        /// </summary>
        public int RemainPlayTimes
        {
            get
            {
                int remain = this.PlayLimit - this.TodayPlayedTimes;
                return remain >= 0 ? remain : 0;
            }
        }

        /// <summary>
        /// Returns null when no chest row has this ID.
        /// </summary>
        public GloryChestData GetChestData(
            int id
        )
        {
            GloryChestData chestData = null;
            this.GloryChestList.TryGetValue(id, out chestData);
            return chestData;
        }

        /// <summary>
        /// onDone is not attached to the GetState pack; it is handed to AddBatchCallback after the
        /// pack is queued, so it does not receive GetState's own result.
        /// </summary>
        public void RefreshInfo(
            Action<bool> onDone = null
        )
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = this.GetCrossFunc().Unlocked ? "GloryCross" : "Glory",
                A = "GetState",
                CallBack = (pack) =>
                {
                    int tmpBattlePoint = 0;

                    // The reply is positional: season, end time, score, history score, chest
                    // states, rank list, and an optional battle point at index 6.
                    if (pack.Success)
                    {
                        this.RankList.Clear();
                        this.GloryChests.Clear();

                        this.season = pack.Msg[0].AsInt();
                        this.EndTime = pack.Msg[1].AsInt();

                        this.Score = pack.Msg[2].AsInt();
                        // GetGrade must run before the next line, because GradeName and the chest
                        // list are read from row Grade - 1.
                        this.GetGrade(this.Score);
                        this.GradeName = this.GloryList[this.Grade - 1].GradeName;
                        this.HistroyScore = pack.Msg[3].AsInt();
                        var getChest = pack.Msg[4].AsArray();
                        List<GloryChestData> chestDatas = this.GloryList[this.Grade - 1].Chests;
                        for (int i = 0; i < chestDatas.Count; i++)
                        {
                            var chestData = chestDatas[i];
                            if (chestData != null)
                            {
                                // A chest with no matching server state entry is shown as Locked;
                                // the one-based position i + 1 is stored with it.
                                var state = i < getChest.Count ? getChest[i].AsEnum<GloryChestState>() : GloryChestState.Locked;
                                GloryChestInfo chest = new GloryChestInfo(chestData, i + 1, state);
                                this.GloryChests.Add(chest);
                            }
                            else
                            {
                                this.GloryChests.Add(null);
                            }
                        }
                        foreach (var jEnemy in pack.Msg[5].AsArray())
                        {
                            GloryEnemy ranking = new GloryEnemy();
                            ranking.InitInfo(jEnemy.AsObject());
                            this.RankList.Add(ranking);
                        }

                        // Without index 6 the battle point stays 0, which SyncTeamInfo treats as
                        // "not set by the server" and answers with a sync.
                        if (pack.Msg.Count > 6)
                            tmpBattlePoint = pack.Msg[6].AsInt();

                        //服务端不主动推送阵容，客户端得到info时主动拿一次阵容
                        this.SyncTeamInfo(tmpBattlePoint);
                        // The team is fetched only when none is cached. Its callback syncs again
                        // with the same captured battle point, because the SyncTeamInfo call above
                        // returned without effect while Team was still null.
                        if (this.Team == null)
                        {
                            WsClient.Ins.AddPack(new PackItem
                            {
                                M = this.GetCrossFunc().Unlocked ? "GloryCross" : "Glory",
                                A = "GetTeam",
                                CallBack = (p) =>
                                {
                                    if (p.Success)
                                    {
                                        this.Team = new TeamInfo();
                                        this.Team.HerosLimit = 0;
                                        this.Team.LoadHero(p.Msg[0].AsArray());

                                        this.SyncTeamInfo(tmpBattlePoint);
                                    }
                                }
                            }, false);
                        }
                    }
                }
            }, false);

            WsClient.Ins.AddBatchCallback(onDone);
        }

        public SystemFunc GetBuyTicketFunc()
        {
            return Client.FuncMgr.GetFunc("Glory.BuyTicket");
        }

        public int BuyTicketGemCost
        {
            get { return Client.System.GetMiscValue<int>("Glory.BuyTicketGemCost"); }
        }


        public int TodayBuyTicket
        {
            get { return Client.System.DailyValue["Glory_BuyTimes"].OptInt(0); }
            set { Client.System.DailyValue["Glory_BuyTimes"] = value; }
        }

        public int LimitBuyTicket
        {
            get { return Client.Me.VIPLevel.Data.LimitBuyGloryTicket; }
        }


        /// <summary>
        /// The checks run in order of priority: unused plays come first, then the VIP daily
        /// purchase limit, then the gem balance, so CanReset means all three pass.
        /// </summary>
        public BuyGloryTicketState GetBuyTicketState()
        {
            if (this.RemainPlayTimes > 0)
                return BuyGloryTicketState.HasRemainPlayTimes;

            if (this.TodayBuyTicket >= this.LimitBuyTicket)
            {
                return BuyGloryTicketState.Limited;
            }
            //钻石不足
            if (Client.Me.Gem.Amount < this.BuyTicketGemCost)
            {
                return BuyGloryTicketState.NoGem;
            }

            return BuyGloryTicketState.CanReset;
        }


        /// <summary>
        /// Returns onDone(false) at once, with no request sent, unless GetBuyTicketState reports
        /// CanReset.
        /// </summary>
        public void BuyTicket(
            Action<bool> onDone = null
        )
        {
            if (this.GetBuyTicketState() != BuyGloryTicketState.CanReset)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }

            WsClient.Ins.AddPack(new PackItem
            {
                M = this.GetCrossFunc().Unlocked ? "GloryCross" : "Glory",
                A = "BuyTicket",
                OnDone = onDone,
                P = new Json.JArray() { this.season },
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        Client.Me.Gem.SetAmount(pack.Msg[0].AsInt());

                        // A bought ticket resets today's played count to zero, restoring the full
                        // PlayLimit; the gem balance and purchase count are taken from the server
                        // rather than computed locally.
                        this.TodayPlayedTimes = 0;
                        this.TodayBuyTicket = pack.Msg[1].AsInt();

                        Client.EventMgr.SendEvent(EventEnum.Game_Glory_BuyTicket);
                    }
                }
            }, false);
        }

        /// <summary>
        /// 保存防守阵容
        /// </summary>
        /// <param name="team"></param>
        /// <param name="onDone"></param>
        public void SaveDefenceTeam(
            TeamInfo team,
            Action<bool> onDone = null
        )
        {
            // If the team has the same heroes and the same battle point as the saved one, no
            // request is sent and onDone(true) is called.
            if (
                team != null
                && this.Team != null
                && this.Team.IsSame(team)
                && this.Team.TotalBattlePoint == team.TotalBattlePoint
            )
            {
                if (onDone != null)
                    onDone(true);
                return;
            }

            WsClient.Ins.AddPack(new PackItem
            {
                M = this.GetCrossFunc().Unlocked ? "GloryCross" : "Glory",
                A = "SetTeam",
                P = new Json.JArray()
                {
                    new Json.JArray(team.GetIDList()),
                    team.TotalBattlePoint,
                },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // The saved team is updated only after the server accepts it, by copying
                        // the submitted team into this.Team.
                        if (this.Team == null)
                            this.Team = new TeamInfo();
                        team.ApplyTo(this.Team);
                    }
                }
            }, false);
        }

        // 神器变更后刷新阵容信息
        private void SyncArtifactInfo(
            EventEnum eventType,
            params object[] args
        )
        {
            this.SyncInfo(this.Team, true);
        }

        //跨服巅峰竞技场的信息同步
        public void SyncInfo(TeamInfo team = null, bool syncArtifact = false, Action<bool> onDone = null)
        {
            if (!this.GetCrossFunc().Unlocked)
                return;
            if (team != null && this.Team != null)
            {
                // A request is skipped only if the battle point is nonzero and unchanged, the
                // heroes are the same, and no artifact sync was asked for. A zero battle point is
                // always sent.
                if (
                    team.TotalBattlePoint != 0
                    // 战力有变化或者神器变化才前往
                    && team.IsSame(this.Team)
                    && team.TotalBattlePoint == this.Team.TotalBattlePoint
                    && !syncArtifact
                )
                {
                    if (onDone != null)
                        onDone(true);
                }
                else
                {
                    WsClient.Ins.AddPack(new PackItem
                    {
                        M = "GloryCross",
                        A = "SyncInfo",
                        P = new Json.JArray
                        {
                            new Json.JArray(team.GetIDList()),
                            team.TotalBattlePoint
                        },
                        OnDone = onDone
                    }, false);
                }
            }
        }

        /// <summary>
        /// Rebuilds a nine-hero team from the cached team's IDs, so its battle point is the local
        /// one. It is passed to SyncInfo when the server reported 0 or a different value, and
        /// SyncInfo then compares it with the cached team again.
        /// </summary>
        private void SyncTeamInfo(int battlePoint)
        {
            if (!this.GetCrossFunc().Unlocked)
                return;
            if (this.Team != null)
            {
                var team = new TeamInfo();
                team.HerosLimit = 9;
                team.LoadHero(this.Team.GetIDList());

                if (
                    // 竞技场挂条件: 战力不一致 或者 0战力且非服务器更新
                    battlePoint == 0
                    || battlePoint != team.TotalBattlePoint
                )
                {
                    this.SyncInfo(team);
                }
            }
        }

        /// <summary>
        /// 刷新奖杯竞技场对手
        /// </summary>
        /// <param name="onDone"></param>
        public void RefreshEnemy(
            Action<bool> onDone = null
        )
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = this.GetCrossFunc().Unlocked ? "GloryCross" : "Glory",
                A = "RefreshEnemy",
                P = new Json.JArray { this.season },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        this.EnemyPlayers = new GloryEnemy();
                        this.EnemyPlayers.InitInfo(pack.Msg[0] as Json.JObject);
                    }
                }
            }, false);
        }

        /// <summary>
        /// Only the daily play count is checked here; the season window (IsOpen) is not part of
        /// this decision.
        /// </summary>
        public GloryEnterState GetGloryEnterState()
        {
            if (this.TodayPlayedTimes >= this.PlayLimit)
            {
                // Reaching the purchase limit too turns Limited into BuyTicketLimited, which tells
                // the two out-of-plays cases apart.
                if (this.TodayBuyTicket >= this.LimitBuyTicket)
                    return GloryEnterState.BuyTicketLimited;
                else return GloryEnterState.Limited;
            }
            return GloryEnterState.CanEnter;
        }

        public bool CanEnter
        {
            get { return this.GetGloryEnterState() == GloryEnterState.CanEnter; }
        }

        public void SetBattleTeam(TeamInfo team)
        {
            if (team != null)
            {
                team.ApplyTo(this.BattleTeam);
            }
        }

        /// <summary>
        /// The enemy from RefreshEnemy is handed to GloryInfo just before starting, so RefreshEnemy
        /// is expected to have succeeded first.
        /// </summary>
        public void StartGame(
            Action<bool> onDone = null
        )
        {
            if (!this.CanEnter)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }

            this.GloryInfo.EnemyPlayer = this.EnemyPlayers;
            this.GloryInfo.StartGame(onDone);
        }

        public void GetLeaderBoard(Action<bool, List<GloryEnemy>> onDone)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = this.GetCrossFunc().Unlocked ? "GloryCross" : "Glory",
                A = "GetLeaderBoard",
                P = new Json.JArray { this.season },
                CallBack = (pack) =>
                {
                    List<GloryEnemy> rankings = null;
                    if (pack.Success)
                    {
                        // The player's own rank is stored in Ranking, which the reward lookups
                        // below read; on failure, onDone receives a null list.
                        this.Ranking = pack.Msg[0].AsInt();
                        rankings = new List<GloryEnemy>();
                        foreach (var jRanking in pack.Msg[1].AsArray())
                        {
                            GloryEnemy ranking = new GloryEnemy();
                            ranking.InitInfo(jRanking.AsObject());
                            rankings.Add(ranking);
                        }
                    }

                    if (onDone != null)
                        onDone(pack.Success, rankings);
                }
            }, false);
        }

        /// <summary>
        /// Returns the tier one step better than the current one. With reward rankings 1/10/100:
        /// Ranking 50 returns the 10 tier, Ranking 5 returns the 1 tier, Ranking 1 returns null,
        /// and Ranking 500, which matches no tier, returns the last tier.
        /// </summary>
        public GloryReward GetHigherGloryReward()
        {
            for (int i = 0; i < this.RewardList.Count; i++)
            {
                if (this.Ranking <= this.RewardList[i].Ranking)
                {
                    if (i == 0)
                        return null;
                    return this.RewardList[i - 1];
                }
            }
            if (this.RewardList.Count > 0)
                return this.RewardList[this.RewardList.Count - 1];
            return null;
        }

        /// <summary>
        /// The first tier whose Ranking is at least the player's rank. With 1/10/100, Ranking 50
        /// gives the 100 tier and Ranking 500 gives null.
        /// </summary>
        public GloryReward GetNowGloryReward()
        {
            foreach (var reward in this.RewardList)
            {
                if (this.Ranking <= reward.Ranking)
                {
                    return reward;
                }
            }
            return null;
        }

        public void ReleaseData()
        {
            this.EnemyPlayers = null;
        }

        public GloryData GetCurrentGlory()
        {
            if (this.GloryList.Count == 0)
                return null;
            return this.GloryList[this.Grade - 1];
        }

        /// <summary>
        /// Reads three tables in sequence into their lists, then subscribes to artifact changes;
        /// ResetData removes that same listener.
        /// </summary>
        public override void InitData(DbAccess db)
        {
            this.GloryInfo = new GloryInfo();

            SqliteDataReader reader = db.ReadFullTable("GloryChest");
            while (reader.Read())
            {
                var data = new GloryChestData(reader);
                this.GloryChestList.Add(data.ID, data);
            }

            reader = db.ReadFullTable("Glory");
            while (reader.Read())
            {
                this.GloryList.Add(new GloryData(reader));
            }

            reader = db.ReadFullTable("GloryReward");
            while (reader.Read())
            {
                GloryReward reward = new GloryReward(reader);
                this.RewardList.Add(reward);
            }

            Client.EventMgr.AddListener(EventEnum.Artifact_SyncInfo, this.SyncArtifactInfo);
        }

        /// <summary>
        /// Reads Client.Glory.GloryList and needs at least one row. Grade is set to the index of
        /// the first row whose threshold exceeds the score, or to Count once the last threshold is
        /// reached. With thresholds 0/100/300: score 150 gives Grade 2, and score 300 gives Grade
        /// 3.
        /// </summary>
        public void GetGrade(int score)
        {
            for (int i = 0; i < Client.Glory.GloryList.Count; i++)
            {
                if (Client.Glory.GloryList[i].Score > score)
                {
                    this.Grade = i;
                    break;
                }
            }
            if (Client.Glory.GloryList[Client.Glory.GloryList.Count - 1].Score <= score)
            {
                this.Grade = Client.Glory.GloryList.Count;
            }
        }

        /// <summary>
        /// 被动战报
        /// </summary>
        /// <param name="onDone"></param>
        public void GetBattleLog(
            Action<bool, List<GloryBattleLog>> onDone
        )
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = this.GetCrossFunc().Unlocked ? "GloryCross" : "Glory",
                A = "GetBattleLog",
                P = new Json.JArray { this.season },
                CallBack = (pack) =>
                {
                    // On failure, onDone receives false with a null list; on success, each log
                    // entry is built from its JSON object.
                    List<GloryBattleLog> logList = null;
                    if (pack.Success)
                    {
                        logList = new List<GloryBattleLog>();
                        foreach (var log in pack.Msg[0].AsArray())
                        {
                            logList.Add(new GloryBattleLog(log.AsObject()));
                        }
                    }

                    if (onDone != null)
                        onDone(pack.Success, logList);
                }
            }, false);
        }

        /// <summary>
        /// Clears the table data and GloryInfo, while the per-player fields are left for ResetInfo.
        /// </summary>
        public override void ResetData()
        {
            this.GloryInfo = null;
            this.GloryChests.Clear();
            this.GloryChestList.Clear();
            this.GloryList.Clear();
            this.RewardList.Clear();

            Client.EventMgr.RemoveListener(EventEnum.Artifact_SyncInfo, this.SyncArtifactInfo);
        }

        public override void ResetInfo()
        {
            this.Team = null;
            this.Score = 0;
            this.Grade = 0;
            this.HistroyScore = 0;
            this.EnemyPlayers = null;
        }

        #endregion
    }
}
