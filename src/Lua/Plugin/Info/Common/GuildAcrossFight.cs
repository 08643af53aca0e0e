/*
 * Holds the client's view of its own guild's cross-server guild fight and keeps it in step with
 * the server. InitInfo fills the schedule strings, the sign-up flag, personal counters, the team,
 * the guilds and the joined members from one "GuildAcross" GetInfo reply. SignUp,
 * GetFightLeaderBoard, GetEnemyInfo and the two log requests each queue one pack and, on success,
 * overwrite only their matching fields. The computed properties turn the local clock's day of week
 * into a match stage and compare the time of day with the four HH:mm strings. GetEnemyInfo stores
 * the matched enemy on the same challenge object that StartGame later launches with the signed-up
 * team.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 本公会的跨服公会战：赛程、报名、个人战绩、排行与战报
    /// </summary>
    public class GuildAcrossFight
    {
        /// <summary>
        /// 本公会是否仍在赛程中（未被淘汰）
        /// </summary>
        public bool IsPromoted;

        /// <summary>
        /// 今日是否已报名
        /// </summary>
        public bool SignedUp;

        /// <summary>
        /// Personal totals filled by InitInfo; TodayFightTimes and TodayFailedTimes feed the limit
        /// checks, the fight-count tip and the win rate below.
        /// </summary>
        public int MyScore;
        public int WinCount;
        public int TodayFightTimes;
        public int TodayFailedTimes;

        /// <summary>
        /// 每日报名、比赛的时间（HH:mm）
        /// </summary>
        public string SignUpStartTime = "00:00";
        /// <summary>
        /// GetTimeState passes each of these to TimeSpan.Parse, so each must hold a valid time
        /// string. They are compared in the order sign-up start, deadline, fight start, fight end.
        /// </summary>
        public string SignUpDeadline = "00:00";
        public string FightStartTime = "00:00";
        public string FightEndTime = "00:00";

        /// <summary>
        /// 报名的出战阵容
        /// </summary>
        public TeamInfo BattleTeam = new TeamInfo();

        /// <summary>
        /// 当前挑战
        /// </summary>
        public GuildAcrossFightInfo GuildAcrossFightInfo = new GuildAcrossFightInfo();

        /// <summary>
        /// 公会排行（比赛中）或参战公会（报名中）
        /// </summary>
        public List<GuildAcrossLeaderInfo> GuildLeaders = new List<GuildAcrossLeaderInfo>();

        /// <summary>
        /// 个人排行
        /// </summary>
        public List<IPlayerLeader> PlayerLeaders = new List<IPlayerLeader>();

        /// <summary>
        /// 本公会已报名的成员
        /// </summary>
        public List<GuildPlayer> JoinedPlayers = new List<GuildPlayer>();

        /// <summary>
        /// 今天的比赛日（取值即星期几）
        /// </summary>
        public GuildAcrossFightStage NowStage
        {
            // Casts DayOfWeek straight to the stage enum, whose values line up with it: Sunday (0)
            // becomes RestDay and Saturday (6) becomes FinalFight.
            get { return (GuildAcrossFightStage)(int)Client.System.NowTime.DayOfWeek; }
        }

        /// <summary>
        /// 当前晋级阶段（休战日为本周决赛）
        /// </summary>
        public GuildAcrossPromotionStage NowPromotionStage
        {
            get
            {
                // Monday and Tuesday give InitFight and Wednesday to Friday give AgainFight.
                // Saturday and Sunday both fall to the default, FinalFight.
                switch (NowStage)
                {
                    case GuildAcrossFightStage.InitFight1:
                    case GuildAcrossFightStage.InitFight2:
                        return GuildAcrossPromotionStage.InitFight;
                    case GuildAcrossFightStage.AgainFight1:
                    case GuildAcrossFightStage.AgainFight2:
                    case GuildAcrossFightStage.AgainFight3:
                        return GuildAcrossPromotionStage.AgainFight;
                    default:
                        return GuildAcrossPromotionStage.FinalFight;
                }
            }
        }

        /// <summary>
        /// 今天的比赛数据
        /// </summary>
        public GuildAcrossFightData TodayFightData
        {
            // Looks up the day's map data by the day-of-week number; on a Wednesday it passes 3.
            get { return Client.Guild.GetTodayFightData((int)NowStage); }
        }

        /// <summary>
        /// 每日挑战局数上限
        /// </summary>
        public int FightLimit
        {
            // Reads the misc table on every access instead of caching the value, as FailLimit does
            // below.
            get { return Client.System.GetMiscValue<int>("GuildAcross.FightLimit"); }
        }

        /// <summary>
        /// 每日失败次数上限
        /// </summary>
        public int FailLimit
        {
            get { return Client.System.GetMiscValue<int>("GuildAcross.FailLimit"); }
        }

        public int RemainFailTimes
        {
            get
            {
                // The result is clamped at zero, so extra failures never give a negative count. A
                // limit of 3 with 5 failures gives 0.
                int remain = FailLimit - TodayFailedTimes;
                return remain > 0 ? remain : 0;
            }
        }

        public string TipFightTimes
        {
            // With 2 fights and a limit of 5 this reads "2/5".
            get { return TodayFightTimes + "/" + FightLimit; }
        }

        /// <summary>
        /// 今日胜率
        /// </summary>
        public string WinRateText
        {
            get
            {
                // Guards the division below against zero fights.
                if (TodayFightTimes == 0)
                {
                    return "无";
                }
                // Wins are counted as fights minus failures. 4 fights with 1 failure give 0.75,
                // which "P" formats as a percentage in the current culture.
                return ((float)(TodayFightTimes - TodayFailedTimes) / TodayFightTimes).ToString("P");
            }
        }

        /// <summary>
        /// 当前所处的时间段
        /// </summary>
        public GuildAcrossFightTimeState GetTimeState()
        {
            // Sunday returns before the clock is read.
            if (NowStage == GuildAcrossFightStage.RestDay)
                return GuildAcrossFightTimeState.RestTime;
            // Each check tests only an upper bound, so the order decides the result: the first
            // boundary not yet reached picks the state. With 10:00/12:00/20:00/21:00, the time
            // 20:30 passes the first three checks and gives DuringFight. Any time after
            // FightEndTime gives RestTime.
            TimeSpan now = Client.System.NowTime.TimeOfDay;
            if (now < TimeSpan.Parse(SignUpStartTime))
                return GuildAcrossFightTimeState.WaitForSignUp;
            if (now < TimeSpan.Parse(SignUpDeadline))
                return GuildAcrossFightTimeState.DuringSignUp;
            if (now < TimeSpan.Parse(FightStartTime))
                return GuildAcrossFightTimeState.WaitForFight;
            if (now < TimeSpan.Parse(FightEndTime))
                return GuildAcrossFightTimeState.DuringFight;
            return GuildAcrossFightTimeState.RestTime;
        }

        /// <summary>
        /// 报名/挑战状态
        /// </summary>
        public GuildAcrossFightState GetEnterState()
        {
            // The checks run in priority order. An eliminated guild wins over everything else, and
            // a member who has not signed up sees CanSignUp even when today's limits are used up.
            if (!IsPromoted)
                return GuildAcrossFightState.Obsolete;
            if (!SignedUp)
                return GuildAcrossFightState.CanSignUp;
            // Either running out of failures or reaching the fight cap blocks entry. With a
            // FailLimit of 3 and 3 failures, RemainFailTimes is 0, so the state is Limited.
            if (RemainFailTimes <= 0 || TodayFightTimes >= FightLimit)
                return GuildAcrossFightState.Limited;
            return GuildAcrossFightState.CanEnter;
        }

        public List<HeroInfo> GetAvailableHeros()
        {
            // Returns every hero the player owns, with no filtering.
            return Client.Me.GetMyHeros();
        }

        /// <summary>
        /// 刷新赛程、报名与个人战绩
        /// </summary>
        public void InitInfo(Action<bool> onDone)
        {
            // Only the first reply object is read. Missing boolean and number fields fall back to
            // false and 0, but the four time strings are read with AsString and have no fallback.
            WsClient.Ins.AddPack(new PackItem
            {
                M = "GuildAcross",
                A = "GetInfo",
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        JObject json = pack.Msg[0].AsObject();
                        IsPromoted = json["IsPromoted"].OptBool(false);
                        SignedUp = json["SignedUp"].OptBool(false);
                        MyScore = json["Score"].OptInt(0);
                        WinCount = json["WinCount"].OptInt(0);
                        TodayFightTimes = json["TodayFightTimes"].OptInt(0);
                        TodayFailedTimes = json["TodayFailedTimes"].OptInt(0);
                        SignUpStartTime = json["SignUpStartTime"].AsString();
                        SignUpDeadline = json["SignUpDeadline"].AsString();
                        FightStartTime = json["FightStartTime"].AsString();
                        FightEndTime = json["FightEndTime"].AsString();

                        // The team and the lists are replaced with new objects instead of cleared,
                        // so any reference held elsewhere to an old list keeps its old contents.
                        BattleTeam = new TeamInfo();
                        BattleTeam.LoadHero(json["Team"].OptArray(new JArray()));

                        GuildLeaders = new List<GuildAcrossLeaderInfo>();
                        foreach (JToken el in json["Guilds"].OptArray(new JArray()))
                        {
                            var guild = new GuildAcrossLeaderInfo();
                            guild.InitInfo(el.AsObject());
                            GuildLeaders.Add(guild);
                        }

                        JoinedPlayers = new List<GuildPlayer>();
                        foreach (JToken el in json["Players"].OptArray(new JArray()))
                        {
                            // Members are matched by ID string against the local guild roster. IDs
                            // not found there are dropped without notice.
                            GuildPlayer player = Client.Me.Guild.GetMember(el.AsString());
                            if (player != null)
                                JoinedPlayers.Add(player);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 报名并设置出战阵容
        /// </summary>
        public void SignUp(TeamInfo team, Action<bool> onDone)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "GuildAcross",
                A = "SignUp",
                P = new JArray { new JArray(team.GetIDList()) },
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // Local state changes only after the server accepts. On failure,
                        // BattleTeam and SignedUp stay as they were.
                        team.ApplyTo(BattleTeam);
                        SignedUp = true;
                    }
                }
            });
        }

        /// <summary>
        /// 获取某阶段的公会与个人排行
        /// </summary>
        public void GetFightLeaderBoard(GuildAcrossPromotionStage stage, Action<bool> onDone)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "GuildAcross",
                A = "GetLeaderBoard",
                P = new JArray { (int)stage },
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // Msg[0] holds the guild rows and Msg[1] the player rows. Both lists are
                        // rebuilt, which replaces what InitInfo loaded into GuildLeaders.
                        GuildLeaders = new List<GuildAcrossLeaderInfo>();
                        foreach (JToken el in pack.Msg[0].AsArray())
                        {
                            var guild = new GuildAcrossLeaderInfo();
                            guild.InitInfo(el.AsObject());
                            GuildLeaders.Add(guild);
                        }
                        PlayerLeaders = new List<IPlayerLeader>();
                        foreach (JToken el in pack.Msg[1].AsArray())
                        {
                            var player = new GuildAcrossPlayerInfo();
                            player.InitInfo(el.AsObject());
                            // 按排名先后给出，名次即位置
                            player.Ranking = PlayerLeaders.Count + 1;
                            PlayerLeaders.Add(player);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 匹配一名对手
        /// </summary>
        public void GetEnemyInfo(Action<bool, GuildAcrossPlayerInfo> onDone)
        {
            // No OnDone is set here. Instead onDone is called inside CallBack so it can also
            // receive the enemy, and it gets null on failure.
            WsClient.Ins.AddPack(new PackItem
            {
                M = "GuildAcross",
                A = "GetEnemy",
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        GuildAcrossFightInfo.EnemyPlayer = new GuildAcrossPlayerInfo();
                        GuildAcrossFightInfo.EnemyPlayer.InitInfo(pack.Msg[0].AsObject());
                    }
                    if (onDone != null)
                        onDone(pack.Success, pack.Success ? GuildAcrossFightInfo.EnemyPlayer : null);
                }
            });
        }

        /// <summary>
        /// 用报名阵容挑战当前对手
        /// </summary>
        public void StartGame(Action<bool> onDone)
        {
            // Copies the signed-up lineup onto the challenge object before handing over to the
            // challenge's own StartGame.
            BattleTeam.ApplyTo(GuildAcrossFightInfo.BattleTeam);
            GuildAcrossFightInfo.StartGame(onDone);
        }

        /// <summary>
        /// 我的战报
        /// </summary>
        public void GetMyFightLog(Action<bool, List<GuildAcrossFightLog>> onDone)
        {
            GetLog("GetMyFightLog", onDone);
        }

        /// <summary>
        /// 本公会的战报
        /// </summary>
        public void GetFightLog(Action<bool, List<GuildAcrossFightLog>> onDone)
        {
            GetLog("GetFightLog", onDone);
        }

        /// <summary>
        /// Shared by both log requests, which differ only in the action name. The list passed to
        /// onDone is null on failure.
        /// </summary>
        protected void GetLog(string action, Action<bool, List<GuildAcrossFightLog>> onDone)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "GuildAcross",
                A = action,
                CallBack = pack =>
                {
                    List<GuildAcrossFightLog> list = null;
                    if (pack.Success)
                    {
                        list = new List<GuildAcrossFightLog>();
                        foreach (JToken el in pack.Msg[0].AsArray())
                        {
                            list.Add(new GuildAcrossFightLog(el.AsObject()));
                        }
                        // Sort uses the default comparer, so GuildAcrossFightLog must provide its
                        // own ordering; otherwise List.Sort throws.
                        list.Sort();
                    }
                    if (onDone != null)
                        onDone(pack.Success, list);
                }
            });
        }
    }
}
