/*
 * Client-side model of one mine, with its owner, timers and level data, driving the occupy,
 * attack, abandon and detail requests to the "Mine" server module and turning an owner's team into
 * a battle. InitInfo or GetTeam fill the fields from server JSON, and the computed properties then
 * read them against Client.System.NowTimeStamp to give safe time, held time and resource
 * estimates. StartGame either takes a free or expired mine directly or loads a battle against
 * CurrentOwner's team through InitEnemy, so that team must be loaded first, for example by
 * GetTeam. GameWin and GameFail report the outcome, and SetToMe records the local player as owner
 * and as Client.Mine.MyMine.
 */
namespace GameClient
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XPlugin.Data.Json;

    public class MineInfo : MapInfo
    {
        public int ID;
        public long StartTime;
        public long LastRewardTime;
        public long EndTime;
        public long LockTime;
        public int Level;
        public MineEnemy CurrentOwner;
        public int RobCount;

        /// <summary>
        /// Chooses which server action StartGame and GameWin request, and which event payload they
        /// send.
        /// </summary>
        public MineOperationType OperationType;

        public MineInfo(MapData data) : base(data)
        {
        }

        public MineInfo()
            : base(null)
        {
        }

        public MineData Data
        {
            get { return _data as MineData; }
        }

        /// <summary>
        /// Level defaults to 1, and _data is replaced with Client.Mine.MineDatas[Level], so Data
        /// always matches the latest level. When "Player" is absent, the existing CurrentOwner is
        /// kept rather than cleared.
        /// </summary>
        public void InitInfo(JObject json)
        {
            ID = json["ID"].AsInt();
            StartTime = json["StartTime"].OptLong(0);
            EndTime = json["EndTime"].OptLong(0);
            LastRewardTime = json["LastRewardTime"].OptLong(0);
            LockTime = json["LockTime"].OptLong(0);
            var jplayer = json["Player"].GetObject();
            if (jplayer != null)
            {
                CurrentOwner = new MineEnemy();
                CurrentOwner.InitInfo(jplayer);
            }
            Level = json["Level"].OptInt(1);
            _data = Client.Mine.MineDatas[Level];
        }

        // 是否被占领
        public bool IsOccupied
        {
            get { return CurrentOwner != null; }
        }

        // 是否被冻结
        public bool IsLocked
        {
            get
            {
                // A LockTime of zero or below means the mine was never locked.
                if (LockTime <= 0)
                {
                    return false;
                }
                // The mine stays locked while no more than DefaultTimeLimit has passed since
                // LockTime; the first moment the gap exceeds the limit, it unlocks.
                return !(Client.System.NowTimeStamp - LockTime > Client.Game.DefaultTimeLimit);
            }
        }

        // 是否在安全时间
        public bool InSafeTime
        {
            get { return IsOccupied && RemainSafeTime > 0; }
        }

        // 是否是自己的矿场
        public bool IsMyMine
        {
            get { return IsOccupied && CurrentOwner.IsMe; }
        }

        // 剩余安全时间（秒数）
        public long RemainSafeTime
        {
            get
            {
                // The safe window starts at StartTime and lasts Data.SafeTime; negative remainders
                // are clamped to 0.
                var time = Data.SafeTime - (Client.System.NowTimeStamp - StartTime);
                return time > 0 ? time : 0;
            }
        }

        // 是否过期（被自动放弃）
        public bool IsOutDate
        {
            // An EndTime of 0 means no end has been set, so the mine never counts as expired.
            get { return EndTime != 0 && EndTime < Client.System.NowTimeStamp; }
        }

        // 占有时间（秒数）, 最长为Data.OwnTime
        public long OwnTime
        {
            get
            {
                long day = 0;
                if (IsOccupied)
                {
                    // With an end set, holding time runs from StartTime to the earlier of EndTime
                    // and now.
                    if (EndTime != 0)
                    {
                        day = (EndTime < Client.System.NowTimeStamp ? EndTime : Client.System.NowTimeStamp) -
                              StartTime;
                    }
                    else
                    {
                        // With no end set, elapsed time is capped at Data.OwnTime: with OwnTime
                        // 3600, an elapsed 1000 gives 1000 and an elapsed 5000 gives 3600.
                        day = Data.OwnTime - (Client.System.NowTimeStamp - StartTime);
                        day = day > 0 ? Client.System.NowTimeStamp - StartTime : Data.OwnTime;
                    }
                    return day;
                }
                return day;
            }
        }

        // 当前积累数量
        public long NowResourceCount
        {
            get
            {
                // Once expired, accumulation stops at EndTime, and the result is raised to at
                // least 1.
                if (IsOutDate)
                {
                    // Counting restarts from LastRewardTime after a reward, otherwise from
                    // StartTime. Integer division by 60 drops partial minutes: 150 s with OutPut 2
                    // gives 2 × 2 = 4.
                    var now = LastRewardTime == 0
                        ? (EndTime - StartTime) / 60 * Data.OutPut
                        : (EndTime - LastRewardTime) / 60 * Data.OutPut;
                    return now > 0 ? now : 1;
                }
                if (LastRewardTime == 0)
                {
                    return (Client.System.NowTimeStamp - StartTime) / 60 * Data.OutPut;
                }
                else
                {
                    return (Client.System.NowTimeStamp - LastRewardTime) / 60 * Data.OutPut;
                }
            }
        }

        // 预计抢夺收益
        public int ExpectRobProfit
        {
            // Takes the Attack fraction of what remains after earlier robberies: with 100
            // accumulated, a loss of 36 and Attack 0.2, (100 − 36) × 0.2 = 12.8, truncated to 12.
            get { return (int)((NowResourceCount - ExpectNowLoss) * Data.Attack.Value); }
        }

        // 预计已损失的收益
        public int ExpectNowLoss
        {
            // Each of RobCount robberies keeps (1 − Attack) of the amount, so the loss is count ×
            // (1 − (1 − Attack)^RobCount). With 100, Attack 0.2 and 2 robberies: 100 − 64 = 36.
            get { return (int)(NowResourceCount - NowResourceCount * Mathf.Pow(1 - Data.Attack.Value, RobCount)); }
        }

        public override void StartGame(Action<bool> onDone = null)
        {
            // The first request sends the mine ID and whether this is an occupy attempt; its
            // reply's first value is the updated daily count for that operation.
            var req = new PackItem
            {
                M = "Mine",
                A = "Start",
                P = new JArray { ID, OperationType == MineOperationType.Occupy },
                CallBack = pack1 =>
                {
                    if (pack1.Success)
                    {
                        if (OperationType == MineOperationType.Occupy)
                        {
                            // Occupying an empty or expired mine needs no battle, so a second
                            // "Occupy" request claims it. Its reply reloads the mine and marks it
                            // as the player's, and the method returns before any scene is loaded.
                            if (!IsOccupied || IsOutDate)
                            {
                                Client.Mine.MineOccupyTimes = pack1.Msg[0].AsInt();
                                var req2 = new PackItem
                                {
                                    M = "Mine",
                                    A = "Occupy",
                                    P = new JArray { ID },
                                    CallBack = pack2 =>
                                    {
                                        if (pack2.Success)
                                        {
                                            Client.EventMgr.SendEvent(EventEnum.Game_Mine_Start);
                                            InitInfo(pack2.Msg[0].AsObject());
                                            SetToMe();
                                        }
                                        // onDone is reached only on this direct-claim path; the
                                        // battle path hands control to Client.Game.StartGame
                                        // instead.
                                        if (onDone != null)
                                        {
                                            onDone(pack2.Success);
                                        }
                                    }
                                };
                                WsClient.Ins.AddPack(req2);
                                return;
                            }
                        }
                        if (OperationType == MineOperationType.Attack)
                        {
                            Client.Mine.MineAttackTimes = pack1.Msg[0].AsInt();
                        }
                        else
                        {
                            Client.Mine.MineOccupyTimes = pack1.Msg[0].AsInt();
                        }
                        // InitEnemy reads CurrentOwner.Team, so the owner and their team must
                        // already be loaded here.
                        InitEnemy();
                        InitDrop();
                        // Game state is set before the event and scene load, so listeners and the
                        // loaded scene see this mine and GameMode.Mine.
                        Client.Game.MapInfo = this;
                        Client.Game.Mode = GameMode.Mine;
                        Client.Game.IsOnline = false;
                        Client.Game.GameInfo.Team = Client.Mine.Team;
                        Client.EventMgr.SendEvent(EventEnum.Game_Mine_Start);
                        Client.Game.StartGame(Data.SceneName);
                    }
                }
            };
            WsClient.Ins.AddPack(req);
        }

        public override void GameWin(Action<bool> onDone = null)
        {
            var req = new PackItem
            {
                M = "Mine",
                A = "Win",
                P = new JArray { ID, (int)OperationType },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        Client.EventMgr.SendEvent(EventEnum.Game_Mine_End, true, OperationType);
                        // A won attack returns the new mine-coin balance.
                        if (OperationType == MineOperationType.Attack)
                        {
                            Client.Me.MineCoin.Amount = pack.Msg[0].AsInt();
                        }
                        if (OperationType == MineOperationType.Occupy)
                        {
                            // A won occupation clears the robbery count and reward time, so
                            // NowResourceCount and ExpectNowLoss count again from StartTime.
                            RobCount = 0;
                            LastRewardTime = 0;
                        }
                    }
                }
            };
            WsClient.Ins.AddPack(req);
        }

        public void GetTeam(Action<bool> onDone = null)
        {
            var req = new PackItem
            {
                M = "Mine",
                A = "GetDetailInfo",
                P = new JArray { ID },
                CallBack = pack1 =>
                {
                    if (pack1.Success)
                    {
                        // The reply holds the owner object first and a success flag second; an
                        // owner's team is rebuilt only when both are present.
                        var jenemy = pack1.Msg[0].GetObject();
                        var result = pack1.Msg[1].AsBool();
                        if (jenemy != null && result)
                        {
                            var jTeam = jenemy["Team"].OptArray();
                            if (jTeam != null && jTeam.Count > 0)
                            {
                                // An existing owner is reused, so the profile data filled in by
                                // InitInfo stays and only the team is replaced.
                                if (CurrentOwner == null)
                                {
                                    CurrentOwner = new MineEnemy();
                                }
                                CurrentOwner.Team = new TeamInfo();
                                CurrentOwner.Team.AutoArrange = true;
                                CurrentOwner.Team.LoadHero(jenemy["Team"].OptArray());
                                CurrentOwner.Team.LoadArtifact(CurrentOwner.Artifact);
                                CurrentOwner.Team.LoadBuff(Client.Buff.GetBuffList(jenemy["Buff"].OptArray()));
                                var destiny = jenemy["Destiny"].OptArray();
                                // Only the first "Destiny" entry becomes the team's combo skill.
                                if (destiny.Count > 0)
                                {
                                    CurrentOwner.Team.LoadComboSkill(destiny[0].AsObject());
                                }
                            }
                        }
                        else
                        {
                            // A missing owner or a false flag means the mine has no owner.
                            CurrentOwner = null;
                        }
                        // Timing fields update whenever an owner object came back, even if the
                        // flag was false.
                        if (jenemy != null)
                        {
                            StartTime = jenemy["StartTime"].OptLong(0);
                            EndTime = jenemy["EndTime"].OptLong(0);
                            LastRewardTime = jenemy["LastRewardTime"].OptLong(0);
                            RobCount = jenemy["RobCount"].OptInt(0);
                        }
                        if (onDone != null)
                        {
                            onDone(result);
                        }
                    }
                }
            };
            WsClient.Ins.AddPack(req);
        }

        public void Abandon(Action<bool> onDone = null)
        {
            // Only the player's own mine can be abandoned; in any other case the method returns
            // without calling onDone.
            if (!IsMyMine)
            {
                return;
            }
            var req = new PackItem
            {
                M = "Mine",
                A = "Abandon",
                P = new JArray { ID },
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // The server's reply after abandoning gives the player's mine-coin
                        // balance.
                        Client.Mine.MyMine = null;
                        Client.Me.MineCoin.Amount = pack.Msg[0].AsInt();
                    }
                }
            };
            WsClient.Ins.AddPack(req);
        }

        public override void GameFail(Action<bool> onDone = null)
        {
            // A loss sends no request: onDone gets true first, then the end event goes out with
            // the result false.
            if (onDone != null)
            {
                onDone(true);
            }
            Client.EventMgr.SendEvent(EventEnum.Game_Mine_End, false, OperationType);
        }

        public override bool CanAutoFight
        {
            get { return false; }
        }

        protected override int GetKillGoldReward(EnemyDef enemyDef)
        {
            return 0;
        }

        protected override List<ItemData> GetKillDropItems(EnemyDef enemyDef)
        {
            return new List<ItemData>();
        }

        public override void InitEnemy()
        {
            // Null hero slots are dropped, so the enemy array is dense and its indexes follow the
            // compacted list rather than the team slots. Only enemy group 0 is filled.
            CurrentOwner.Team.MakeExtraEffect();
            var herolist = new List<HeroInfo>(CurrentOwner.Team.Heros);
            herolist.RemoveAll(el => el == null);
            LevelData.EnemyGroups[0].Enemys = new EnemyDef[herolist.Count];
            for (var i = 0; i < herolist.Count; ++i)
            {
                var enemy = new EnemyDef();
                enemy.HeroInfo = herolist[i];
                enemy.ID = enemy.HeroInfo.Data.ID;
                enemy.Rank = (int)enemy.HeroInfo.Rank;
                enemy.Rating = (int)enemy.HeroInfo.Rating;
                enemy.Level = (int)enemy.HeroInfo.Level;
                LevelData.EnemyGroups[0].Enemys[i] = enemy;
            }
            LevelData.EnemyGroups[0].Team = CurrentOwner.Team;
        }

        public override void InitDrop()
        {
        }

        public void SetToMe()
        {
            CurrentOwner = new MineEnemy();
            CurrentOwner.CopyInfo(Client.Me);
            // Team is the same object as Client.Mine.Team, not a copy, so later changes to the
            // player's mine team show up here too.
            CurrentOwner.Team = Client.Mine.Team;
            Client.Mine.MyMine = this;
        }
    }
}
