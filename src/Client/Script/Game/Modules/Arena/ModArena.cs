/*
 * Keeps the player's arena state on the client and sends arena requests to the server. InitData
 * loads the static tables (arena scenes and rank rewards) from the database, and ResetData clears
 * them. Per-player fields are filled by server callbacks queued through WsClient.Ins, and
 * ResetInfo clears them. Today's play, ticket and CD-reset counters are not fields: they live in
 * Client.System.DailyValue under Arena_ keys. The state methods combine those counters with misc
 * config values and the gem balance, and the action methods use that result to decide whether to
 * send a request at all. Every callback changes local state only when pack.Success is true.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
	/// <summary>
	/// 竞技场模块
	/// </summary>
	public class ModArena : ClientModule
	{
        /// <summary>
        /// 当前挑战信息
        /// </summary>
        public ArenaInfo ArenaInfo;

        /// <summary>
        /// 防守编队
        /// </summary>
        public TeamInfo DefenceTeam;

        /// <summary>
        /// 当前排名
        /// </summary>
        [System.NonSerialized]
        public int Ranking;

        /// <summary>
        /// 历史最高排名
        /// </summary>
        [System.NonSerialized]
        public int HistroyRanking;

        /// <summary>
        /// 挑战CD开始时间(秒)
        /// </summary>
        [System.NonSerialized]
        public long LastTime;

        /// <summary>
        /// 防守锁定时间
        /// </summary>
        protected long BeLockedTime;

        /// <summary>
        /// 可挑战的敌人
        /// </summary>
        public List<ArenaEnemy> EnemyPlayers;

        /// <summary>
        /// 竞技场数据
        /// </summary>
        protected List<ArenaData> arenaList = new List<ArenaData>();

        /// <summary>
        /// 竞技场排名奖励
        /// </summary>
        public List<ArenaReward> RewardList = new List<ArenaReward>();

        /// <summary>
        /// 获取竞技场入口功能
        /// </summary>
		public SystemFunc GetFunc()
		{
			return Client.FuncMgr.GetFunc("Arena");
		}

        #region 挑战

        /// <summary>
        /// 战斗阵容
        /// </summary>
        public TeamInfo BattleTeam { get { return ArenaInfo.BattleTeam; } }

        /// <summary>
        /// 每日挑战次数上限
        /// </summary>
        public int PlayLimit
        {
            get
            {
                return Client.System.GetMiscValue<int>("Arena.PlayLimit");
            }
        }

        /// <summary>
        /// 挑战CD时间
        /// </summary>
        public int PlayInterval
        {
            get
            {
                return Client.System.GetMiscValue<int>("Arena.PlayInterval");
            }
        }

        /// <summary>
        /// 今日已经挑战次数
        /// </summary>
        public int TodayPlayedTimes
        {
            get
            {
                // A missing daily entry reads as 0 through OptInt(0), so a new day starts with no
                // plays counted.
                return Client.System.DailyValue["Arena_Played"].OptInt(0);
            }
            set
            {
                Client.System.DailyValue["Arena_Played"] = value;
            }
        }

        /// <summary>
        /// 今日挑战剩余次数
        /// </summary>
        public int RemainPlayTimes
        {
            get
            {
                // Buying a ticket resets the played count, so the played count can pass PlayLimit;
                // the clamp below keeps the result at 0 or more.
                int remain = this.PlayLimit - this.TodayPlayedTimes;
                return remain >= 0 ? remain : 0;
            }
        }

        /// <summary>
        /// 剩余挑战CD时间
        /// </summary>
        public int PlayCDTime
        {
            get
            {
                // A LastTime of 0 means no cooldown is running; ResetCD and BuyTicket both set it
                // to 0 to end the cooldown at once.
                if (this.LastTime == 0) return 0;
                // LastTime and NowTimeStamp are both in seconds. For example, PlayInterval 600
                // with 150 seconds elapsed leaves 450; after 700 seconds the result is negative
                // and returns 0.
                int remain = this.PlayInterval - (int)(Client.System.NowTimeStamp - this.LastTime);
                if (remain < 0) return 0;
                return remain;
            }
        }
        #endregion

        #region 更新信息

        /// <summary>
        /// 刷新信息到最新状态
        /// </summary>
        /// <param name="onDone">完成回调</param>
        public void RefreshInfo(Action<bool> onDone = null)
        {
            // The response Msg is positional: current rank, best rank, today's played count, CD
            // start time, defence lock time.
            WsClient.Ins.AddPack(new PackItem { M = "Arena", A = "GetArenaState", CallBack =
                    pack =>
                    {
                        if (pack.Success)
                        {
                            this.Ranking = pack.Msg[0].AsInt();
                            this.HistroyRanking = pack.Msg[1].AsInt();
                            this.TodayPlayedTimes = pack.Msg[2].AsInt();
                            this.LastTime = pack.Msg[3].AsLong();
                            this.BeLockedTime = pack.Msg[4].AsLong();
                        }
                    }
            });
            // The defence team is fetched only while it is null, so it is requested once until
            // ResetInfo clears it.
            if (this.DefenceTeam == null)
            {
                WsClient.Ins.AddPack(new PackItem { M = "Arena", A = "GetTeam", CallBack =
                        pack =>
                        {
                            if (pack.Success)
                            {
                                this.DefenceTeam = new TeamInfo();
                                this.DefenceTeam.LoadHero(pack.Msg[0].AsArray());
                                // Msg[1] is the server's combo skill ID. The team is resent
                                // through SendDefenceTeam in two cases: the server has no combo
                                // skill but the team built from the hero list has one, or the two
                                // skill IDs differ.
                                if (pack.Msg[1].IsNull)
                                {
                                    if (this.DefenceTeam.ComboSkill != null)
                                    {
                                        this.SendDefenceTeam(this.DefenceTeam);
                                    }
                                }
                                else if (this.DefenceTeam.ComboSkill == null || this.DefenceTeam.ComboSkill.Data.ID != pack.Msg[1].AsInt())
                                {
                                    this.SendDefenceTeam(this.DefenceTeam);
                                }
                            }
                        }
                });
            }
            // Enemy refresh is queued in the same batch as the state and team requests above.
            this.RefreshEnemy();
            // onDone is attached to the batch rather than to one pack, so it covers all the
            // requests queued in this call.
            WsClient.Ins.AddBatchCallback(onDone);
        }
        #endregion

        #region 重置CD

        /// <summary>
        /// 获取重置CD功能
        /// </summary>
        public SystemFunc GetResetCDFunc()
        {
            return Client.FuncMgr.GetFunc("Arena.ResetCD");
        }

        /// <summary>
        /// 今日已经重置CD次数
        /// </summary>
        public int TodayResetCD
        {
            get
            {
                return Client.System.DailyValue["Arena_ResetCD"].OptInt(0);
            }
            set
            {
                Client.System.DailyValue["Arena_ResetCD"] = value;
            }
        }

        /// <summary>
        /// 重置CD需要消耗的钻石数
        /// </summary>
        public int ResetCDGemCost
        {
            get
            {
                return Client.System.GetMiscValue<int>("Arena.ResetCDGemCost");
            }
        }

        /// <summary>
        /// 获取重置CD状态
        /// </summary>
        public ResetArenaCDState GetResetCDState()
        {
            // The cooldown is checked first, so NotInCD wins even when the gem balance is too low.
            if (this.PlayCDTime <= 0) return ResetArenaCDState.NotInCD;
            if (Client.Me.Gem.Amount < this.ResetCDGemCost) return ResetArenaCDState.NoGem;
            return ResetArenaCDState.CanReset;
        }

        /// <summary>
        /// 重置CD
        /// </summary>
        public void ResetCD(Action<bool> onDone = null)
        {
            // Only the gem balance is checked before sending; onDone(false) reports the refusal
            // without sending a request.
            if (Client.Me.Gem.Amount < this.ResetCDGemCost)
            {
                if (onDone != null) onDone(false);
                return;
            }
            WsClient.Ins.AddPack(new PackItem { M = "Arena", A = "ResetCD", OnDone = onDone, CallBack =
                (pack) =>
                {
                    if (pack.Success)
                    {
                        // Clearing LastTime makes PlayCDTime return 0 at once. The server reply
                        // carries the new gem balance and today's reset count.
                        this.LastTime = 0;
                        Client.Me.Gem.SetAmount(pack.Msg[0].AsInt());
                        this.TodayResetCD = pack.Msg[1].AsInt();
                        Client.EventMgr.SendEvent(EventEnum.Game_Arena_ResetCD);
                    }
                } });
        }
        #endregion

        #region 购买挑战券

        /// <summary>
        /// 获取购买挑战券功能
        /// </summary>
        public SystemFunc GetBuyTicketFunc()
        {
            return Client.FuncMgr.GetFunc("Arena.BuyTicket");
        }

        /// <summary>
        /// 购买次数需要消耗的钻石数
        /// </summary>
        public int BuyTicketGemCost
        {
            get
            {
                return Client.System.GetMiscValue<int>("Arena.BuyTicketGemCost");
            }
        }

        /// <summary>
        /// 今日已经购买次数
        /// </summary>
        public int TodayBuyTicket
        {
            get
            {
                return Client.System.DailyValue["Arena_BuyTicket"].OptInt(0);
            }
            set
            {
                Client.System.DailyValue["Arena_BuyTicket"] = value;
            }
        }

        /// <summary>
        /// 购买次数上限
        /// </summary>
        public int LimitBuyTicket
        {
            get
            {
                // The purchase limit follows the player's current VIP level data.
                return Client.Me.VIPLevel.Data.LimitBuyArenaTicket;
            }
        }

        /// <summary>
        /// 获取购买挑战券状态
        /// </summary>
        public BuyArenaTicketState GetBuyTicketState()
        {
            // Tickets can be bought only after all plays are used; then the daily purchase limit
            // and the gem balance are checked, in that order. CanReset is the success value.
            if (this.RemainPlayTimes > 0) return BuyArenaTicketState.HasRemainPlayTimes;
            if (this.TodayBuyTicket >= this.LimitBuyTicket) return BuyArenaTicketState.Limited;
            if (Client.Me.Gem.Amount < this.BuyTicketGemCost) return BuyArenaTicketState.NoGem;
            return BuyArenaTicketState.CanReset;
        }

        /// <summary>
        /// 购买挑战券
        /// </summary>
        public void BuyTicket(Action<bool> onDone = null)
        {
            // onDone(false) reports any state other than CanReset without sending a request.
            if (this.GetBuyTicketState() != BuyArenaTicketState.CanReset)
            {
                if (onDone != null) onDone(false);
                return;
            }
            WsClient.Ins.AddPack(new PackItem { M = "Arena", A = "BuyTicket", OnDone = onDone, CallBack =
                (pack) =>
                {
                    if (pack.Success)
                    {
                        Client.Me.Gem.SetAmount(pack.Msg[0].AsInt());
                        // A purchase zeroes today's played count, which gives back the full
                        // PlayLimit, and also ends the cooldown.
                        this.TodayPlayedTimes = 0;
                        this.LastTime = 0;
                        this.TodayBuyTicket = pack.Msg[1].AsInt();
                        Client.EventMgr.SendEvent(EventEnum.Game_Arena_BuyTicket);
                    }
                } });
        }

        #endregion

        #region 防守编队

        /// <summary>
        /// 保存防守编队
        /// </summary>
        public void SaveDefenceTeam(TeamInfo team, Action<bool> onDone = null)
        {
            // DefenceTeam must already be loaded by RefreshInfo before this is called, since
            // IsSame is called on it. An unchanged lineup reports success without a request.
            if (this.DefenceTeam.IsSame(team))
            {
                if (onDone != null) onDone(true);
                return;
            }
            // The payload is [hero ID list, combo skill ID or null]. The local DefenceTeam is
            // changed only through ApplyTo after the server accepts.
            WsClient.Ins.AddPack(new PackItem { M = "Arena", A = "SetTeam", P = new JArray { new JArray(team.GetIDList()), (JToken)(team.ComboSkill == null ? (int?)null : team.ComboSkill.Data.ID) }, OnDone = onDone, CallBack =
                (pack) =>
                {
                    if (pack.Success)
                    {
                        team.ApplyTo(this.DefenceTeam);
                    }
                } });
        }

        /// <summary>
        /// 直接提交防守编队到服务器
        /// </summary>
        private void SendDefenceTeam(TeamInfo team)
        {
            // This sends the same payload as SaveDefenceTeam but with no callback, so the local
            // DefenceTeam is left as it is. RefreshInfo uses it to push the locally loaded lineup
            // to the server.
            WsClient.Ins.AddPack(new PackItem { M = "Arena", A = "SetTeam", P = new JArray { new JArray(team.GetIDList()), (JToken)(team.ComboSkill == null ? (int?)null : team.ComboSkill.Data.ID) } });
        }

        #endregion

        #region 刷新挑战对手

        /// <summary>
        /// 刷新随机出来的挑战对手
        /// </summary>
        public void RefreshEnemy(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem { M = "Arena", A = "RefreshEnemy", OnDone = onDone, CallBack =
                    pack =>
                    {
                        if (pack.Success)
                        {
                            // Each successful reply replaces the list with a new one; a failed
                            // reply keeps the previous opponents.
                            this.EnemyPlayers = new List<ArenaEnemy>();
                            foreach (JToken o in pack.Msg[0].AsArray())
                            {
                                JObject v = o.AsObject();
                                ArenaEnemy enemy = new ArenaEnemy();
                                enemy.InitInfo(v);
                                this.EnemyPlayers.Add(enemy);
                            }
                        }
                    }
            });
        }
        #endregion

        #region  挑战相关

        /// <summary>
        /// 是否可以挑战
        /// </summary>
        /// <returns></returns>
        public ArenaEnterState GetArenaEnterState()
        {
            // Used-up plays are checked before the cooldown. If the purchase limit is also
            // reached, the result is BuyTicketLimited; otherwise it is Limited, and a ticket can
            // still be bought. For example, 5 of 5 played with 1 of 2 tickets bought gives
            // Limited. InCD is returned only while plays remain.
            if (this.TodayPlayedTimes >= this.PlayLimit)
            {
                if (this.TodayBuyTicket >= LimitBuyTicket)
                {
                    return ArenaEnterState.BuyTicketLimited;
                }
                else
                {
                    return ArenaEnterState.Limited;
                }
            }
            else if (this.PlayCDTime > 0)
            {
                return ArenaEnterState.InCD;
            }
            else
            {
                return ArenaEnterState.CanEnter;
            }
        }
        public bool CanEnter
        {
            get
            {
                return this.GetArenaEnterState() == ArenaEnterState.CanEnter;
            }
        }

        /// <summary>
        /// 设置战斗队伍
        /// </summary>
		public void SetBattleTeam(TeamInfo team)
		{
            // A null team is ignored. ArenaInfo must already exist, which InitData ensures.
            if (team != null)
            {
                team.ApplyTo(this.ArenaInfo.BattleTeam);
            }
		}

        /// <summary>
        /// 开始战斗
        /// </summary>
        /// <param name="enemy">挑战对手</param>
		public void StartGame(ArenaEnemy enemy, Action<bool> onDone = null)
		{
            if (!this.CanEnter)
            {
                if(onDone != null) onDone(false);
                return;
            }
			// The opponent is stored on ArenaInfo before ArenaInfo.StartGame runs, so the battle
			// uses this enemy.
			this.ArenaInfo.EnemyPlayer = enemy;
			this.ArenaInfo.StartGame(onDone);
		}

        /// <summary>
        ///  爬取竞技场战报
        /// </summary>
        public void GetBattleLog(Action<bool, List<ArenaBattleLog>> onDone)
        {
            WsClient.Ins.AddPack(new PackItem { M = "Arena", A = "GetBattleLog", CallBack =
                    pack =>
                    {
                        // The list stays null on failure, so onDone receives (false, null).
                        List<ArenaBattleLog> list = null;
                        if (pack.Success)
                        {
                            list = new List<ArenaBattleLog>();
                            foreach (JToken o in pack.Msg[0].AsArray())
                            {
                                list.Add(new ArenaBattleLog(o.AsObject()));
                            }
                        }
                        if (onDone != null) onDone(pack.Success, list);
                    }
            });
        }

        /// <summary>
        /// 获取竞技场排行数据
        /// </summary>
        public void GetLeaderBoard(Action<bool, List<ArenaEnemy>> onDone)
        {
            WsClient.Ins.AddPack(new PackItem { M = "Arena", A = "GetLeaderBoard", CallBack =
                    pack =>
                    {
                        List<ArenaEnemy> list = null;
                        if (pack.Success)
                        {
                            // The leaderboard reply also carries the player's own rank in Msg[0],
                            // which updates Ranking; the entries are in Msg[1].
                            this.Ranking = pack.Msg[0].AsInt();

                            list = new List<ArenaEnemy>();
                            foreach (JToken o in pack.Msg[1].AsArray())
                            {
                                ArenaEnemy enemy = new ArenaEnemy();
                                enemy.InitInfo(o.AsObject());
                                list.Add(enemy);
                            }
                        }
                        if (onDone != null) onDone(pack.Success, list);
                    }
            });
        }

        /// <summary>
        /// 获取玩家详细信息
        /// </summary>
        /// <param name="player"></param>
        public void GetPlayerDetail(ArenaEnemy player, Action<bool, TeamInfo> onDone)
        {
            WsClient.Ins.AddPack(new PackItem { M = "Arena", A = "GetPlayerDetail", P = new JArray { player.PlayerID }, CallBack =
                    pack =>
                    {
                        TeamInfo team = null;
                        if (pack.Success)
                        {
                            team = new TeamInfo();
                            team.LoadHero(pack.Msg[0].AsArray());
                            // The combo skill is optional; a null Msg[1] leaves the team without
                            // one.
                            if (!pack.Msg[1].IsNull)
                            {
                                team.LoadComboSkill(pack.Msg[1].AsObject());
                            }
                        }
                        if (onDone != null) onDone(pack.Success, team);
                    }
            });
        }

        /// <summary>
        /// 当前可以领取的比上一种可以领取的最高节点奖励
        /// </summary>
        /// <returns></returns>
        public ArenaReward GetHigherArenaReward()
        {
            // RewardList is in table order. With rank thresholds 1, 10, 100 and Ranking 50, the
            // first threshold with 50 <= threshold is index 2, so the tier at index 1 (10) is
            // returned, the next better tier. Ranking 1 matches index 0 and returns null. Ranking
            // 500 matches none and returns the last tier. An empty list returns null.
            for (int i = 0; i < RewardList.Count; i++)
            {
                if (this.Ranking <= RewardList[i].Ranking)
                {
                    if (i == 0)
                    {
                        return null;
                    }
                    else
                    {
                        return RewardList[i - 1];
                    }
                }
            }
            if (RewardList.Count > 0)
            {
                return RewardList[RewardList.Count - 1];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 当前可以领取的最近节点奖励
        /// </summary>
        /// <returns></returns>
        public ArenaReward GetNowArenaReward()
        {
            // Returns the first tier whose threshold covers Ranking. With thresholds 1, 10, 100,
            // Ranking 50 gives the 100 tier and Ranking 500 gives null. After ResetInfo, Ranking
            // is 0 and matches the first tier.
            foreach (ArenaReward reward in RewardList)
            {
                if (this.Ranking <= reward.Ranking)
                {
                    return reward;
                }
            }
            return null;
        }

        /// <summary>
        /// 登出游戏，释放领域相关数据
        /// </summary>
        public void ReleaseData()
        {
            // This empties the opponent list but keeps the list object; ResetInfo instead sets it
            // to null.
            if (this.EnemyPlayers != null)
            {
                this.EnemyPlayers.Clear();
            }
        }

        /// <summary>
        /// 获取随机竞技场数据
        /// </summary>
        public ArenaData GetRandomArena()
        {
            if (arenaList.Count == 0) return null;
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so idx is
            // always a valid index.
            int idx = UnityEngine.Random.Range(0, arenaList.Count);
            return arenaList[idx];
        }
        #endregion

        #region 数据初始化

        /// <summary>
        /// 初始化游戏数据
        /// </summary>
        public override void InitData(DbAccess db)
        {
            // ArenaInfo is created here; BattleTeam, SetBattleTeam and StartGame all use it, and
            // ResetData sets it back to null.
            this.ArenaInfo = new ArenaInfo();

            var reader = db.ReadFullTable("Arena");
            while (reader.Read())
            {
                // Rows are added to the existing lists, which this method does not clear, so
                // ResetData must run before InitData is called again or every row is added twice.
                arenaList.Add(new ArenaData(reader));
            }

            reader = db.ReadFullTable("ArenaReward");
            while (reader.Read())
            {
                var reward = new ArenaReward(reader);
                RewardList.Add(reward);
            }

        }

        /// <summary>
        /// 清空游戏数据
        /// </summary>
        public override void ResetData()
        {
            this.ArenaInfo = null;
            this.arenaList.Clear();

            RewardList.Clear();
        }

        /// <summary>
        /// 清空玩家数据
        /// </summary>
        public override void ResetInfo()
        {
            // Daily counters are not cleared here because they are stored in
            // Client.System.DailyValue, not in this module.
            this.DefenceTeam = null;
            this.Ranking = 0;
            this.HistroyRanking = 0;
            this.LastTime = 0;
            this.BeLockedTime = 0;
            this.EnemyPlayers = null;
        }
        #endregion
    }
}
