/*
 * Holds client-wide system state: a key/value table read from the "Misc" database table, a clock
 * corrected by a server offset, and the time at which the current game day ends. InitData fills
 * the table and has the timer module call CheckDaytime every two seconds. InitInfo sets DailyValue
 * and LoginTime, and the LoginTime setter computes daytimeLine from the "DaytimeLine" misc hour,
 * so the misc table must be loaded before InitInfo runs. When the corrected clock passes
 * daytimeLine, CheckDaytime drops queued daily-task packets and re-runs InitInfo with empty data.
 * The class also queues server requests for reward codes, time sync and a batch refresh of other
 * modules, and posts a device activation form with retries.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;
using XPlugin.Data.Json;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    public class ModSystem : ClientModule
    {
        public NotifyMark NotifyMarkRoot = new NotifyMark();
        public NotifyMark NotifyMarkToolBar = new NotifyMark();

        public JObject DailyValue;

        protected Dictionary<string, string> miscDict = new Dictionary<string, string>();
        public const long OneDayTimeSeconds = 24 * 60 * 60;
        protected float lastUpdateTimer = 0;
        protected long timeOffset = 0;

        protected long loginTime = 0;

        protected long daytimeLine = 0;

        protected bool isSyncTime = false;

        static ModSystem()
        {
            // Subscribes once per type: before the client is initialized the game quits at once;
            // afterwards it first asks the server to ban the player and quits only when that reply
            // succeeds.
            AntiCheat.OnCheat += () =>
            {
                if (Client.IsInited)
                {
                    WsClient.Ins.AddPack(new PackItem()
                    {
                        M = "System",
                        A = "BanPlayerID",
                        CallBack = (pack) =>
                        {
                            if (pack.Success)
                            {
                                Application.Quit();
                            }
                        }
                    }, false);
                }
                else
                {
                    Application.Quit();
                }
            };
        }

        //在客户端未初始化前获取，不要使用数据接口
        public string GetMiscValue(string key)
        {
            // Missing keys give an empty string rather than throwing; the table is empty until
            // InitData has read the "Misc" table.
            if (miscDict.ContainsKey(key))
            {
                return miscDict[key];
            }
            else
            {
                return string.Empty;
            }
        }
        public T GetMiscValue<T>(string key)
        {
            string rawValue = GetMiscValue(key);
            try
            {
                // A missing key reaches here as an empty string, which Convert.ChangeType cannot
                // turn into a number, so for int the catch logs and returns 0; a value that is
                // present but not parsable is logged and returns 0 in the same way. For string, a
                // missing key comes back as "" without a log.
                return (T)Convert.ChangeType(rawValue, typeof(T));
            }
            catch (Exception)
            {
                Debug.LogError("MiscValue: " + key + " not found!");
                return default(T);
            }
        }

        public int DaytimeLineHour
        {
            get { return GetMiscValue<int>("DaytimeLine"); }
        }

        public int QueryActivityDelay
        {
            get { return GetMiscValue<int>("QueryActivityDelay"); }
        }

        protected long LoginTime
        {
            get { return loginTime; }
            // The day boundary is the DaytimeLineHour of the login date, or of the next date if
            // login is at or after that hour; with hour 5, a login at 03:20 gives 05:00 the same
            // day and a login at 10:00 gives 05:00 the next day.
            set
            {
                loginTime = value;
                DateTime loginDT = loginTime.ToDateTime();
                int loginH = loginDT.Hour;
                // Minutes and seconds are dropped so the boundary falls exactly on the hour.
                loginDT = new DateTime(loginDT.Year, loginDT.Month, loginDT.Day, DaytimeLineHour, 0, 0);
                if (loginH >= DaytimeLineHour)
                {
                    loginDT = loginDT.AddDays(1);
                }
                daytimeLine = loginDT.ToTimeStamp();
            }
        }

        public long TimeOffset
        {
            get { return timeOffset; }
            set { timeOffset = value; }
        }

        public long NowTimeStamp
        {
            // Local clock plus the offset measured by SyncTime; before any sync the offset is 0
            // and this is plain local time.
            get { return DateTime.Now.ToTimeStamp() + timeOffset; }
        }

        public DateTime NowTime
        {
            get { return NowTimeStamp.ToDateTime(); }
        }

        public int CurrentYear
        {
            get { return Client.System.NowTime.Year; }
        }

        public int CurrentMonth
        {
            get { return Client.System.NowTime.Month; }
        }

        public int CurrentDay
        {
            get { return Client.System.NowTime.Day; }
        }

        public int TicksSiceWeek
        {
            get
            {
                DateTime now = Client.System.NowTime;
                int dayOfWeek = now.GetDayOfWeek();
                // Seconds elapsed since the start of day 1 of the week as GetDayOfWeek numbers it;
                // with day 3 at 10:30:15 this gives 2*86400 + 36000 + 1800 + 15 = 210615.
                return (dayOfWeek - 1) * 24 * 60 * 60 + now.Hour * 60 * 60 + now.Minute * 60 + now.Second;
            }
        }

        public long WeekStart
        {
            get
            {
                DateTime now = Client.System.NowTime;
                // Made zero-based so that stepping back by it lands on day 1 of the same week.
                int dayOfWeek = now.GetDayOfWeek() - 1;
                now = now.AddDays(-dayOfWeek);
                // Rebuilding from year, month and day alone truncates to midnight of that first
                // day.
                return (new DateTime(now.Year, now.Month, now.Day)).ToTimeStamp();
            }
        }

        public SystemFunc GetRewardCodeFunc()
        {
            return Client.FuncMgr.GetFunc("RewardCode");
        }

        public SystemFunc GetUserCenterFunc()
        {
            return Client.FuncMgr.GetFunc("UserCenter");
        }

        public void UseRewardCode(string rewardCode, Action<bool, RewardCodeState, List<RewardItemInfo>> onDone = null)
        {
            PackItem p = new PackItem();
            p.M = "System";
            p.A = "UseRewardCode";
            p.P = new JArray()
            {
                rewardCode
            };
            p.CallBack = (pack) =>
            {
                List<RewardItemInfo> realItem = null;
                // If the request fails, the callback reports NotExist with a null item list.
                RewardCodeState state = RewardCodeState.NotExist;
                if (pack.Success)
                {
                    // The state is the first reply entry; a non-Success state still yields an
                    // empty list and still raises the event below.
                    state = pack.Msg[0].AsEnum<RewardCodeState>();
                    realItem = new List<RewardItemInfo>();
                    if (state == RewardCodeState.Success)
                    {
                        // Each entry is a two-int array passed to RewardItemInfo, and the third
                        // reply entry is given to the bag together with the parsed list.
                        JArray realArray = pack.Msg[1].AsArray();
                        foreach (var item in realArray)
                        {
                            realItem.Add(new RewardItemInfo(item[0].AsInt(), item[1].AsInt()));
                        }
                        Client.Bag.ApplyItemAmount(pack.Msg[2].AsArray(), realItem);
                    }
                    Client.EventMgr.SendEvent(EventEnum.System_UseRewardCode);
                }
                if (onDone != null)
                {
                    onDone(pack.Success, state, realItem);
                }
            };
            WsClient.Ins.AddPack(p, false);
        }

        public void GetEvaluateRewrd()
        {
            PackItem p = new PackItem();
            p.M = "System";
            p.A = "GetEvaluateReward";
            // The single parameter is the fixed string "Dev"; no callback is attached, so the
            // reply is not processed here.
            p.P = new JArray()
            {
                "Dev"
            };
            WsClient.Ins.AddPack(p, false);
        }

        public void SyncTime(Action<bool> onDone = null)
        {
            // Stays true from queuing until the reply arrives, whether or not the reply succeeds.
            isSyncTime = true;
            PackItem pack = new PackItem();
            pack.M = "System";
            pack.A = "TimeStamp";
            pack.OnDone = onDone;
            pack.NotShowWaiting = true;
            pack.CallBack = (res) =>
            {
                if (res.Success)
                {
                    long serverT = res.Msg[0].AsLong();
                    // The offset is taken when the reply is handled, so NowTimeStamp afterwards
                    // matches the server stamp at that moment.
                    timeOffset = serverT - DateTime.Now.ToTimeStamp();
                }
                isSyncTime = false;
            };
            WsClient.Ins.AddPack(pack, false);
        }

        public void SyncAll(Action<bool> onDone = null)
        {
            // Each call below queues its own request; onDone is handed to WsClient as a batch
            // callback after all of them are queued.
            SyncTime();
            Client.SignIn.RefreshSignIn();
            Client.Altar.RefreshAllAltars();
            Client.Shop.CheckAllShopsAutoRefresh();
            Client.Mailbox.CheckNewMail();
            Client.Guild.QueryNewRequest();
            Client.GuildBoss.GetState();
            Client.Mercenary.RefreshInfo();
            Client.EvilArena.RefreshInfo();
            Client.Activity.QueryActivity();
            Client.LimitHero.Query();
            Client.Carnival.GetCarnival();
            Client.ActivityShop.QueryShop((ret) => 
            {
                // The shop refresh check waits for QueryShop's reply instead of running with the
                // rest.
                Client.ActivityShop.CheckAllShopsAutoRefresh();
            });
            Client.GiftPackage.GetList();
            Client.Turntable.GetTurntable();
            Client.Activity.AsynDownloadImage(ActivityType.Loading);
            Client.Judge.SyncInfoByState();
            WsClient.Ins.AddBatchCallback(onDone);
        }

        //跨天
        private void CheckDaytime()
        {
            if (NowTimeStamp >= daytimeLine)
            {
                if (Client.Config.IsLogEnable)
                    Debug.Log("OverDay, refresh daily value!");

                // Pending daily-task stat packets from the day that just ended are discarded
                // before the daily data is rebuilt.
                WsClient.Ins.RemoveAll((el) =>
                { return el.M == "Task" && el.A == "SetDailyTaskStat"; });
                // With no "Today" data, LoginTime reads 0 and falls back to the current time,
                // which moves daytimeLine to the next boundary so this branch does not fire again
                // on the next check.
                InitInfo(new JObject());

                Client.EventMgr.SendEvent(EventEnum.System_OverDay);
            }
        }

        void OnApplicationPause(bool pause)
        {
            // Runs only on resume and only once the client is initialized, resyncing the offset
            // with the server.
            if (!pause && Client.Ins.Inited)
            {
                if (Client.Config.IsLogEnable)
                    Debug.Log("SyncTime");
                SyncTime();
            }
        }

        public override void InitData(DbAccess db)
        {
            // The cache directory is specific to the server UUID and user ID, so different
            // accounts or servers do not share cached files.
            CacheFile.RootDir = Client.Update.CacheRootPath +
                                Client.Network.NowServer.UUID + "_" +
                                LoginManager.Ins.UserID + "/";

            NotifyMarkToolBar.SetParentNotify(NotifyMarkRoot);
            SqliteDataReader dr = db.ReadFullTable("Misc");
            while (dr.Read())
            {
                // Dictionary.Add throws if the table holds the same key twice.
                miscDict.Add((string)dr.GetValue("Key"), (string)dr.GetValue("Value"));
            }
            // Repeats through ModTimer, which checks only after more than a second has passed, so
            // the gap between daytime checks is somewhat over two seconds.
            Client.Timer.AddUpdateTimer(2, CheckDaytime);

            if (Client.Config.IsLogEnable)
            {
                int dataVersion = GetMiscValue<int>("Version");
                Debug.Log("[Client] Use Data Version = " + dataVersion);
            }
        }

        public override void ResetData()
        {
            // Fresh marks replace the old ones, so the toolbar-to-root link is lost until InitData
            // sets it again.
            NotifyMarkRoot = new NotifyMark();
            NotifyMarkToolBar = new NotifyMark();
            miscDict.Clear();
        }

        public override void InitInfo(JObject json)
        {
            DailyValue = json["Today"].OptObject();

            // Uses the setter so daytimeLine is recomputed; a stored login time of 0 is replaced
            // by the current time.
            LoginTime = DailyValue["LoginTime"].OptLong();
            if (LoginTime == 0)
            {
                LoginTime = NowTimeStamp;
            }

            // Ensures DailyTask, Stat and Reward objects exist so callers can index them without
            // null checks.
            JObject daily = DailyValue["DailyTask"].GetObject();
            if (daily == null)
            {
                daily = new JObject();
                DailyValue["DailyTask"] = daily;
            }
            if (daily["Stat"].GetObject() == null)
            {
                daily["Stat"] = new JObject();
            }
            if (daily["Reward"].GetObject() == null)
            {
                daily["Reward"] = new JObject();
            }
        }

        public override void ResetInfo()
        {
            DailyValue = null;
            // Clears the backing field directly, skipping the setter's boundary calculation.
            loginTime = 0;
            timeOffset = 0;
            daytimeLine = 0;
            isSyncTime = false;
        }

        public void DeviceActive(int tryTimes = 1)
        {
            // tryTimes is the number of attempts still allowed; 3 gives up to three requests with
            // five-second gaps between failures, and 0 or less sends nothing.
            if (tryTimes <= 0)
            {
                return;
            }
            WWWForm form = new WWWForm();
            form.AddField("access", Client.Config.Access);
            form.AddField("ptype", Client.Config.PType);
            form.AddField("udid", Client.Config.DeviceID);
            form.AddField("os_id", Client.Config.Platform);
            form.AddField("cid", Client.Config.Channel);
            form.AddField("v", Client.Config.Version);
            WebRequestMgr.Ins.SendRequest(Client.Config.DeviceURL, form, (request) =>
            {
                if (request.Success)
                {
                    if (Client.Config.IsLogEnable)
                    {
                        Debug.Log("[Client] Device active success!");
                    }
                }
                else
                {
                    Debug.LogError("[Client] Device active error : " + request.errMsg);
                    tryTimes--;
                    if (tryTimes > 0)
                    {
                        // Retries run as a coroutine on this component, so they stop if the
                        // component's GameObject is disabled or destroyed.
                        StartCoroutine(Wait(5, () =>
                        {
                            DeviceActive(tryTimes);
                        }));
                    }
                }
            });
        }

        IEnumerator Wait(int time, Action onDone)
        {
            // WaitForSeconds counts scaled time, unlike ModTimer's unscaled clock.
            yield return new WaitForSeconds(time);
            if (onDone != null)
            {
                onDone();
            }
        }
    }
}
