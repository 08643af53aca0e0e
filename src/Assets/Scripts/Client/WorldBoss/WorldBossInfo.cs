/*
 * Models one weekly world boss event on the client: a schedule stored as seconds from the start of
 * the week, plus damage, ranking, death, revive and leader state filled from WebSocket replies.
 * Each action (enter, leave, start, battle over, gem revive, leader fetches) queues a WorldBoss
 * pack on WsClient.Ins and updates fields in its callback, often firing an EventMgr event
 * afterwards. A successful Enter subscribes a reconnect handler that re-enters and rebroadcasts
 * state, and Leave removes it. StartGame runs Start and only then switches the game into WorldBoss
 * mode.
 */
using XPlugin.Data.SQLite;

namespace GameClient {
    public class WorldBossInfo : BossInfo {
        public WorldBossInfo PrevField;
        public WorldBossInfo NextField;

        public WorldBossInfo(WorldBossData data) : base(data) { }

        /// <summary>
        /// Passes null to the base and then sets _data from BossID. The OpenTime and CloseTime
        /// strings are split on ':' into hour and minute, and both times are placed on the OpenDate
        /// day.
        /// </summary>
        public WorldBossInfo(Mono.Data.Sqlite.SqliteDataReader reader) : base(null) {
            ID = (int)reader.GetValue("ID");
            _data = Client.WorldBoss.GetBoss((int)reader.GetValue("BossID"));
            int openDate = (int)reader.GetValue("OpenDate");
            var openTime = ((string)reader.GetValue("OpenTime"));
            var openTimes = openTime.Split(':');
            int openHour = int.Parse(openTimes[0]);
            int openMin = int.Parse(openTimes[1]);
            SetOpenTime(openDate, openHour, openMin);
            var closeTime = ((string)reader.GetValue("CloseTime"));
            var closeTimes = closeTime.Split(':');
            int closeHour = int.Parse(closeTimes[0]);
            int closeMin = int.Parse(closeTimes[1]);
            SetCloseTime(openDate, closeHour, closeMin);
        }

        public WorldBossData Data { get { return _data as WorldBossData; } }

        /// <summary>
        /// These getters reverse SetOpenTime. Day 3 at 20:30 is stored as 2*86400+73800 = 246600,
        /// and 246600/86400+1 = 3, 246600%86400/3600 = 20, 246600%3600/60 = 30.
        /// </summary>
        public int OpenDate { get { return (int)OpenTime / 1440 / 60 + 1; } }
        public int OpenHour { get { return (int)OpenTime % 86400 / 3600; } }
        public int OpenMin { get { return (int)OpenTime % 3600 / 60; } }
        public int CloseHour { get { return (int)CloseTime % 86400 / 3600; } }
        public int CloseMin { get { return (int)CloseTime % 3600 / 60; } }

        public override bool IsOpening {
            get {
                // TicksSiceWeek is compared directly with OpenTime and CloseTime, so it shares
                // their seconds-since-week-start scale. The window is half-open: it includes
                // OpenTime and excludes CloseTime.
                int now = Client.System.TicksSiceWeek;
                return now >= OpenTime && now < CloseTime;
            }
        }

        public override int TimeBeforeOpen {
            get {
                int now = Client.System.TicksSiceWeek;
                // After close, the wait wraps to next week's opening. 604800 is 7*86400, so with
                // OpenTime 246600 and now 300000 it returns 551400.
                if (now <= OpenTime) return (int)OpenTime - now;
                else if (now < CloseTime) return 0;
                else return 604800 + (int)OpenTime - now;
            }
        }

        public override int TimeSinceOpen {
            get {
                int now = Client.System.TicksSiceWeek;
                // Capped at the full window length once the event has closed, and 0 before it
                // opens.
                if (now < OpenTime) return 0;
                else if (now <= CloseTime) return now - (int)OpenTime;
                else return (int)(CloseTime - OpenTime);
            }
        }

        public override int TimeBeforeClose {
            get {
                int now = Client.System.TicksSiceWeek;
                // Yields 0 both before opening and after closing; only inside the window does it
                // count down to CloseTime.
                if (now < OpenTime) return 0;
                else if (now <= CloseTime) return (int)CloseTime - now;
                else return 0;
            }
        }

        public override int TeamReviveCD {
            get {
                // DeadTime 0 means the team is not dead. Otherwise the result is the configured
                // cooldown minus the time since death, clamped at 0: a cooldown of 60, 45 after
                // death, leaves 15.
                if (DeadTime == 0) return 0;
                int cd = Client.WorldBoss.TeamReviveCD - (int)(Client.System.NowTimeStamp - DeadTime);
                return cd < 0 ? 0 : cd;
            }
        }

        public override void Enter(System.Action<bool> onDone = null) {
            // Without a team, this fetches it and retries Enter once it arrives; a failed fetch
            // reports false. onDone is not set as the pack's OnDone, so it is reached only through
            // the failure branches or the chained UpdateLeader.
            if (Client.WorldBoss.Team == null) {
                Client.WorldBoss.GetTeam(ret => {
                    if (ret) Enter(onDone);
                    else if (onDone != null) onDone(false);
                });
            } else {
                WsClient.Ins.AddPack(new PackItem {
                    M = "WorldBoss",
                    A = "Enter",
                    P = new XPlugin.Data.Json.JArray { (XPlugin.Data.Json.JToken)ID },
                    CallBack = (pack) => {
                        if (pack.Success) {
                            IsEnter = true;
                            // Reply layout: Msg[0] is the total damage, Msg[1] the leader update
                            // stamp, and Msg[2] this player's record, which may be absent.
                            TotalDamage = pack.Msg[0].AsLong();
                            LeaderUpdated = pack.Msg[1].AsLong();
                            var my = pack.Msg[2].GetObject();
                            if (my != null) {
                                MyDamage = my["TotalDamage"].OptLong(0);
                                UnityEngine.Debug.LogError("WS伤害值enter发生改变：" + MyDamage);
                                DeadTime = my["DeadTime"].OptLong(0);
                                PlayedTimes = my["PlayedTimes"].OptInt(0);
                                GemReviveTimes = my["GemRevive"].OptInt(0);
                                Ranking = my["Ranking"].OptInt(0);
                            }
                            // Removing before adding keeps a single subscription, since
                            // OnWsClientConnected also re-runs Enter after a reconnect.
                            Client.EventMgr.RemoveListener(EventEnum.System_WsClientConnected, OnWsClientConnected);
                            Client.EventMgr.AddListener(EventEnum.System_WsClientConnected, OnWsClientConnected);
                            // Leaders are fetched before onDone runs, so callers see a filled
                            // Leader list on success.
                            UpdateLeader(onDone);
                        } else if (onDone != null) onDone(false);
                    }
                }, false);
            }
        }

        public override void Leave(System.Action<bool> onDone = null) {
            WsClient.Ins.AddPack(new PackItem {
                M = "WorldBoss",
                A = "Leave",
                P = new XPlugin.Data.Json.JArray { ID },
                OnDone = onDone,
                CallBack = (pack) => {
                    if (pack.Success) {
                        IsEnter = false;
                        // State is reset only on a successful reply. Both leader stamps go to 0,
                        // and the reconnect handler is dropped so it will not re-enter.
                        Leader.Clear();
                        LeaderUpdated = _LeaderUpdated = 0;
                        Client.EventMgr.RemoveListener(EventEnum.System_WsClientConnected, OnWsClientConnected);
                    }
                }
            }, false);
        }

        public override void BattleOver(long thisDamage, System.Action<bool> onDone = null) {
            WsClient.Ins.AddPack(new PackItem {
                M = "WorldBoss",
                A = "BattleOver",
                P = new XPlugin.Data.Json.JArray { ID, thisDamage },
                OnDone = onDone,
                CallBack = (pack) => {
                    if (pack.Success) {
                        TotalDamage = pack.Msg[0].AsLong();
                        MyDamage = pack.Msg[1].AsLong();
                        DeadTime = pack.Msg[2].AsLong();
                        PlayedTimes = pack.Msg[3].AsInt();
                        // After a fight, every buff from GetBuffList is deactivated and told to
                        // refresh, undoing the IsActive flags set in Start.
                        foreach (var v in Client.WorldBoss.GetBuffList()) {
                            v.IsActive = false;
                            v.OnNowAmountChange();
                        }
                        Client.EventMgr.SendEvent(EventEnum.Game_WorldBoss_Update, this);
                    }
                }
            }, false);
        }

        public override int GemReviveCost {
            get {
                int a = Client.System.GetMiscValue<int>("WorldBoss.TeamReviveGemCost_a");
                int b = Client.System.GetMiscValue<int>("WorldBoss.TeamReviveGemCost_b");
                // Cost grows linearly with revives already used: with a=10 and b=5, after 2
                // revives it costs 10+2*5 = 20.
                return a + GemReviveTimes * b;
            }
        }

        public override void Start(System.Action<bool> onDone = null) {
            // Buffs are marked active locally and their IDs are sent before the server answers;
            // the reply's Msg[0] holds item amounts that are applied to the bag.
            ActiveBuffList = Client.WorldBoss.GetActiveBuffList();
            var buffs = new XPlugin.Data.Json.JArray();
            foreach (var v in ActiveBuffList) {
                v.IsActive = true;
                buffs.Add(v.ID);
            }
            WsClient.Ins.AddPack(new PackItem {
                M = "WorldBoss",
                A = "Start",
                P = new XPlugin.Data.Json.JArray { ID, buffs },
                OnDone = onDone,
                CallBack = (pack) => {
                    if (pack.Success) {
                        Client.Bag.ApplyItemAmount(pack.Msg[0].AsArray());
                    }
                }
            }, false);
        }

        public override void GemRevive(System.Action<bool> onDone = null) {
            // Checks gems locally and fails without sending a request. On success, the server's
            // gem total and revive count replace the local values and DeadTime clears.
            if (Client.Me.Gem.Amount < GemReviveCost) {
                if (onDone != null) onDone(false);
                return;
            }
            WsClient.Ins.AddPack(new PackItem {
                M = "WorldBoss",
                A = "GemRevive",
                P = new XPlugin.Data.Json.JArray { ID },
                OnDone = onDone,
                CallBack = (pack) => {
                    if (pack.Success) {
                        DeadTime = 0;
                        Client.Me.Gem.SetAmount(pack.Msg[0].AsInt());
                        GemReviveTimes = pack.Msg[1].AsInt();
                        Client.EventMgr.SendEvent(EventEnum.Game_WorldBoss_GemRevive, this);
                    }
                }
            }, false);
        }

        public override void UpdateLeader(System.Action<bool> onDone = null) {
            WsClient.Ins.AddPack(new PackItem {
                M = "WorldBoss",
                A = "GetLeader",
                P = new XPlugin.Data.Json.JArray { ID },
                OnDone = onDone,
                CallBack = (pack) => {
                    if (pack.Success) {
                        // Replaces the whole list; both the public stamp and the underscore stamp
                        // take Msg[1].
                        Leader.Clear();
                        foreach (var jv in pack.Msg[0].AsArray()) {
                            var p = new BossLeaderPlayer();
                            p.InitInfo(jv.AsObject());
                            Leader.Add(p);
                        }
                        _LeaderUpdated = LeaderUpdated = pack.Msg[1].AsLong();
                    }
                }
            }, false);
        }

        public override void UpdateLeaderDamage(System.Action<bool> onDone = null) {
            // With no leaders, nothing is requested and onDone reports success at once.
            if (Leader.Count == 0) {
                if (onDone != null) onDone(true);
                return;
            }
            var arr = new XPlugin.Data.Json.JArray();
            foreach (var lp in Leader) arr.Add(lp.PlayerID);
            WsClient.Ins.AddPack(new PackItem {
                M = "WorldBoss",
                A = "GetLeaderDamage",
                P = new XPlugin.Data.Json.JArray { ID, arr },
                NotShowWaiting = true,
                OnDone = onDone,
                CallBack = (pack) => {
                    if (pack.Success) {
                        // Each reply row is [PlayerID, damage]. Rows are matched to leaders by
                        // PlayerID string, and rows with no matching leader are ignored. This
                        // request hides the waiting indicator.
                        foreach (XPlugin.Data.Json.JArray jv in pack.Msg[0].AsArray()) {
                            foreach (var lp in Leader) {
                                if (lp.PlayerID == jv[0].AsString()) {
                                    lp.TotalDamage = jv[1].AsLong();
                                    break;
                                }
                            }
                        }
                    }
                }
            }, false);
        }

        public override void StartGame(System.Action<bool> onDone = null) {
            // Game setup runs only when Start succeeds; on failure, onDone is not called here.
            Start((ret) => {
                if (ret) {
                    // MapID on the shared WorldBossData is set to this event's ID before the scene
                    // loads, and the team comes from Client.WorldBoss.
                    Data.MapID = ID;
                    Client.Game.Mode = GameMode.WorldBoss;
                    Client.Game.IsOnline = true;
                    Client.Game.MapInfo = this;
                    Client.Game.GameInfo.Team = Client.WorldBoss.Team;
                    InitEnemy();
                    Client.Game.StartGame(Data.SceneName);
                    Client.EventMgr.SendEvent(EventEnum.Game_WorldBoss_Enter, ID);
                    if (onDone != null) onDone(true);
                }
            });

        }

        /// <summary>
        /// The day is 1-based: (date-1)*1440*60 is the day's offset in seconds, so day 1 at 00:00
        /// is 0.
        /// </summary>
        public void SetOpenTime(int date, int h, int m) { OpenTime = (date - 1) * 1440 * 60 + h * 3600 + m * 60; }
        public void SetCloseTime(int date, int h, int m) { CloseTime = (date - 1) * 1440 * 60 + h * 3600 + m * 60; }

        public override void OnDamageChange(XPlugin.Data.Json.JArray args) {
            // Only args[1] is read here; these push handlers do not use index 0.
            TotalDamage = args[1].AsLong();
            Client.EventMgr.SendEvent(EventEnum.Game_WorldBoss_OnDamageChange, this, TotalDamage.Value);
        }

        public override void OnRankingChange(XPlugin.Data.Json.JArray args) {
            Ranking = args[1].AsInt();
            Client.EventMgr.SendEvent(EventEnum.Game_WorldBoss_OnRankingChange, this, Ranking);
        }
        public override void OnLeaderChange(XPlugin.Data.Json.JArray args) {
            LeaderUpdated = args[1].AsLong();
            Client.EventMgr.SendEvent(EventEnum.Game_WorldBoss_OnLeaderChange, this);
        }

        /// <summary>
        /// On reconnect, an entered event re-enters to resync, then rebroadcasts the damage,
        /// ranking and leader events. Once the player has left, the handler unsubscribes itself.
        /// </summary>
        private void OnWsClientConnected(EventEnum eventEnum, params object[] args) {
            if (IsEnter) {
                Enter(ret => {
                    if (ret) {
                        Client.EventMgr.SendEvent(EventEnum.Game_WorldBoss_OnDamageChange, this, TotalDamage.Value);
                        Client.EventMgr.SendEvent(EventEnum.Game_WorldBoss_OnRankingChange, this, Ranking);
                        Client.EventMgr.SendEvent(EventEnum.Game_WorldBoss_OnLeaderChange, this);
                    }
                });
            } else Client.EventMgr.RemoveListener(EventEnum.System_WsClientConnected, OnWsClientConnected);
        }
    }
}
