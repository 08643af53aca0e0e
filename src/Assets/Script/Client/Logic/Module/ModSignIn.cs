/*
 * Implements the monthly daily sign-in. SignInData is one day's reward row, built from SQLite or
 * from a JSON array. SignInList is one month's table of those rows keyed by day, and it
 * round-trips through JSON so it can be kept in an encrypted cache file. ModSignIn holds that
 * table, plus the month and sign-in count reported by the server, plus today's normal and VIP
 * flags stored in Client.System.DailyValue. RefreshSignIn queues one request for the table and one
 * for the counters. SignIn checks eligibility locally, then compares the flags before and after
 * the server reply to decide which rewards were granted. The notify mark is recomputed whenever a
 * flag changes, on a day rollover and on a VIP level-up.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using XPlugin.Security;

namespace GameClient
{
    /// <summary>
    /// 签到数据类
    /// </summary>
    public class SignInData
    {
        public int Day;
        public ItemInfo Reward;
        public int VIP;

        public SignInData(SqliteDataReader reader)
        {
            // The casts expect integer columns; Reward pairs the Item column as the id with the
            // Amount column.
            this.Day = (int)reader.GetValue("Day");
            this.Reward = new ItemInfo((int)reader.GetValue("Item"), (int)reader.GetValue("Amount"));
            this.VIP = (int)reader.GetValue("VIP");
        }

        public SignInData(JArray array)
        {
            // The array layout is [day, item id, amount, vip], the same order that ToJson writes.
            this.Day = array[0].AsInt();
            this.Reward = new ItemInfo(array[1].AsInt(), array[2].AsInt());
            this.VIP = array[3].AsInt();
        }
        
        public JArray ToJson()
        {
            return new JArray() { Day, Reward.Data.ID, (int)Reward.Amount, VIP };
        }

        /// <summary>
        /// 是否VIP双倍奖励
        /// </summary>
        public bool IsVipDouble
        {
            get
            {
                // A VIP value of 0 means the row has no VIP bonus. Otherwise the player's level
                // must reach it: VIP 3 with level 3 gives true.
                if (this.VIP == 0)
                    return false;
                return Client.Me.VIPLevel >= this.VIP;
            }
        }

        /// <summary>
        /// 获取状态
        /// </summary>
        public SignInState GetState()
        {
            // Rows are ranked against today's row. If today is day 5, days 1–4 are AlreadySignIn,
            // days 6 and up are NotToday, and only day 5 goes on to the checks below.
            var today = Client.SignIn.TodaySignInData;
            if (this.Day < today.Day)
                return SignInState.AlreadySignIn;
            else if (this.Day > today.Day)
                return SignInState.NotToday;

            // On today's row, a pending normal sign wins first. After it, a row with a VIP
            // requirement and no VIP sign yet gives CanVipSignIn or NeedVIP depending on the
            // player's level. Everything else counts as done.
            if (!Client.SignIn.NormalSign)
                return SignInState.CanSign;
            if (this.VIP > 0 && !Client.SignIn.VIPSign)
            {
                if (Client.Me.VIPLevel >= this.VIP)
                    return SignInState.CanVipSignIn;
                else
                    return SignInState.NeedVIP;
            }
            return SignInState.AlreadySignIn;
        }

        /// <summary>
        /// 可以签到
        /// </summary>
        public bool CanSignIn
        {
            get
            {
                var state = GetState();
                // Only the two states that allow an action count; NeedVIP does not.
                return state == SignInState.CanSign || state == SignInState.CanVipSignIn;
            }
        }
    }

    /// <summary>
    /// 签到数据列表
    /// </summary>
    public class SignInList
    {
        public int Year;
        public int Month;
        public int Version;
        public ItemInfo Reward;
        public int VIP;

        public SortedList<int, SignInData> List;

        public SignInList(JObject json)
        {
            Year = json["Year"].AsInt();
            Month = json["Month"].AsInt();
            Version = json["Version"].AsInt();
            List = new SortedList<int, SignInData>();
            // OptArray tolerates a missing list. Rows are keyed by Day, so a later row with the
            // same day overwrites an earlier one.
            foreach (var item in json["List"].OptArray())
            {
                var data = new SignInData(item.AsArray());
                List[data.Day] = data;
            }
        }

        public JObject ToJson()
        {
            // Writes the same keys that the JObject constructor reads, so the output can rebuild
            // an equal list from the cache.
            var json = new JObject();
            json["Year"] = Year;
            json["Month"] = Month;
            json["Version"] = Version;
            var list = new JArray();
            foreach (var data in List.Values)
            {
                list.Add(data.ToJson());
            }
            json["List"] = list;
            return json;
        }
    }

    public class ModSignIn : ClientModule
    {
        /// <summary>
        /// 通知
        /// </summary>
        public NotifyMark NotifyMark = new NotifyMark();
        /// <summary>
        /// 当月签到列表
        /// </summary>
        protected SignInList List;

        /// <summary>
        /// 今月
        /// </summary>
        [NonSerialized]
        public int Month;
        /// <summary>
        /// 本月签到次数
        /// </summary>
        [NonSerialized]
        public int SignInCount;

        /// <summary>
        /// 今日是否已签到
        /// </summary>
        public bool NormalSign
        {
            get
            {
                // A missing key reads as false. The setter stores into the daily values and
                // re-evaluates the notify mark.
                return Client.System.DailyValue["SignIn_Normal"].OptBool(false);
            }
            set
            {
                Client.System.DailyValue["SignIn_Normal"] = value;
                this.CheckNotify();
            }
        }

        /// <summary>
        /// 今日是否额外签到
        /// </summary>
        public bool VIPSign
        {
            get
            {
                return Client.System.DailyValue["SignIn_VIP"].OptBool(false);
            }
            set
            {
                Client.System.DailyValue["SignIn_VIP"] = value;
                this.CheckNotify();
            }
        }

        /// <summary>
        /// 当月签到列表
        /// </summary>
        public SortedList<int, SignInData> SignInList
        {
            get
            {
                // The table is exposed only when its month matches the month the server reported.
                // Otherwise callers get null, and TodaySignInData and CanSignIn fall back to null
                // and false.
                if (this.List != null && this.List.Month == this.Month)
                    return this.List.List;
                else
                    return null;
            }
        }

        /// <summary>
        /// 当前月份
        /// </summary>
        public int CurrentMonth
        {
            get
            {
                // On the 1st, up to and including DaytimeLineHour, the previous month still
                // applies. For example, January 1 at that hour gives 12.
                var time = Client.System.NowTime;
                var month = time.Month;
                if (time.Day == 1 && time.Hour <= Client.System.DaytimeLineHour)
                    if (--month < 1)
                        month = 12;
                return month;
            }
        }

        /// <summary>
        /// 今天第几次
        /// </summary>
        public SignInData TodaySignInData
        {
            get
            {
                // SignInCount counts the days already signed this month. Before today's normal
                // sign, today's row is count+1. After it, the server has raised the count, so
                // today's row is count itself: count 4 unsigned gives day 5, and after signing,
                // count 5 signed also gives day 5.
                if (this.SignInList == null)
                    return null;
                if (this.NormalSign)
                {
                    if (this.SignInList.ContainsKey(this.SignInCount))
                        return this.SignInList[this.SignInCount];
                }
                else
                {
                    if (this.SignInList.ContainsKey(this.SignInCount + 1))
                        return this.SignInList[this.SignInCount + 1];
                }
                return null;
            }
        }

        /// <summary>
        /// 可以签到
        /// </summary>
        public bool CanSignIn
        {
            get
            {
                if (this.TodaySignInData == null)
                    return false;
                else
                    return this.TodaySignInData.CanSignIn;
            }
        }

        /// <summary>
        /// 刷新签到信息
        /// </summary>
        public void RefreshSignIn(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "SignIn",
                A = "GetData",
                P = List != null ? new JArray() { List.Version, List.Year, List.Month } : new JArray() { 0, 0, 0 },
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // An object reply replaces the table and saves it DES-encrypted under
                        // "SignIn". A null reply clears the table and deletes the cache. Any other
                        // reply leaves both unchanged.
                        if (pack.Msg.Count > 0 && pack.Msg[0].IsObject)
                        {
                            List = new SignInList(pack.Msg[0].AsObject());
                            string json = List.ToJson().ToString();
                            json = DESUtil.DefaultEncrypt(json);
                            CacheFile.Save("SignIn", json);
                        }
                        if (pack.Msg.Count > 0 && pack.Msg[0].IsNull)
                        {
                            List = null;
                            CacheFile.DeleteFile("SignIn");
                        }
                    }
                }
            });
            
            // onDone is attached only to this second request.
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "SignIn",
                A = "RefreshSignIn",
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // The reply layout is [month, count, normal flag, vip flag]; each flag
                        // setter already runs CheckNotify as it assigns.
                        this.Month = pack.Msg[0].AsInt();
                        this.SignInCount = pack.Msg[1].AsInt();
                        this.NormalSign = pack.Msg[2].AsBool();
                        this.VIPSign = pack.Msg[3].AsBool();
                        this.CheckNotify();
                    }
                }
            });
        }

        /// <summary>
        /// 进行签到
        /// </summary>
        /// <param name="onDone">回调参数:main,vip</param>
        public void SignIn(Action<bool, RewardItemInfo, RewardItemInfo> onDone = null)
        {
            // Fails fast without contacting the server, still calling onDone with false and no
            // rewards.
            if (!this.CanSignIn)
            {
                if (null != onDone)
                    onDone(false, null, null);
                return;
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "SignIn",
                A = "SignIn",
                CallBack = (pack) =>
                {
                    RewardItemInfo mainReward = null, vipReward = null;

                    if (pack.Success)
                    {
                        // Snapshots the flags so that only a flag going from false to true below
                        // produces a reward.
                        var preNormal = this.NormalSign;
                        var preVip = this.VIPSign;

                        this.SignInCount = pack.Msg[0].AsInt();
                        this.NormalSign = pack.Msg[1].AsBool();
                        this.VIPSign = pack.Msg[2].AsBool();
                        // Read after the update. NormalSign is now true, so this resolves to the
                        // row at the new SignInCount.
                        var sign = this.TodaySignInData;

                        var rewardList = new List<RewardItemInfo>();

                        if (this.NormalSign && !preNormal)
                        {
                            // Both rewards are built from the same row's Reward, so the VIP reward
                            // repeats the day's item and amount.
                            mainReward = new RewardItemInfo(sign.Reward);
                            rewardList.Add(mainReward);
                        }
                        if (this.VIPSign && !preVip)
                        {
                            vipReward = new RewardItemInfo(sign.Reward);
                            rewardList.Add(vipReward);
                        }
                        // Msg[3] carries the item amounts that the bag applies together with the
                        // collected rewards.
                        Client.Bag.ApplyItemAmount(pack.Msg[3].AsArray(), rewardList);

                        Client.EventMgr.SendEvent(EventEnum.Player_SignIn, mainReward != null, vipReward != null);
                    }

                    // Reached on failure too, passing null rewards.
                    if (null != onDone)
                        onDone(pack.Success, mainReward, vipReward);
                }
            });
        }

        public override void InitInfo(JObject json)
        {
            this.NotifyMark.SetParentNotify(Client.System.NotifyMarkRoot);
            // Day rollover and VIP level-up can both change CanSignIn, so both re-check the mark.
            Client.EventMgr.AddListener(EventEnum.System_OverDay, OnEvent);
            Client.EventMgr.AddListener(EventEnum.Player_VIPLevelUp, OnEvent);
            // With no cache the table stays null until a GetData reply arrives.
            if (!CacheFile.IsFileExist("SignIn"))
                return;

            string str;
            if (CacheFile.Read("SignIn", out str))
            {
                try
                {
                    // Decrypt, parse and rebuild. Any failure logs the error and deletes the cache
                    // file so the broken data is not loaded again.
                    str = XPlugin.Security.DESUtil.DefaultDecrypt(str);
                    var jsonObj = XPlugin.Data.Json.JObject.Parse(str);
                    List = new SignInList(jsonObj);
                }
                catch (System.Exception ex)
                {
                    Debug.LogError("Load SignIn cache failed! Delete the cache.");
                    Debug.LogException(ex);
                    CacheFile.DeleteFile("SignIn");
                }
            }
        }

        public override void ResetInfo()
        {
            // Replaces the mark and removes both listeners; the table, month and counters are left
            // as they are.
            this.NotifyMark = new NotifyMark();
            Client.EventMgr.RemoveListener(EventEnum.System_OverDay, OnEvent);
            Client.EventMgr.RemoveListener(EventEnum.Player_VIPLevelUp, OnEvent);
        }

        /// <summary>
        /// 事件监听
        /// </summary>
        protected void OnEvent(EventEnum eventEnum, object[] args)
        {
            CheckNotify();
        }

        /// <summary>
        /// 检查通知
        /// </summary>
        protected void CheckNotify()
        {
            // The mark is on exactly while CanSignIn is true.
            this.NotifyMark.ChangeNotify(this.CanSignIn);
        }
    }
}
