/*
 * Builds a turntable purchase activity from a server JSON object and runs its purchase flow. The
 * constructor fills three position-keyed tables: rewards that can be won, the cost of each
 * successive purchase, and the purchase cap per VIP level. HasBuyTimes is the shared counter
 * behind NowBuyInfo, IsSoldOut and GetBuyState. Normal activities keep it in a private field, and
 * Daily ones keep it in Client.System.DailyValue["Turn"]. Buy checks the state, then either sends
 * a direct "Turn" request or requests a payment order, pays through the platform plugin and calls
 * GetReward. A successful server reply updates the paid currency, the bag and the counter, then
 * raises System_TurntableBuy.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using XPlugin.Data.Json;
namespace GameClient
{
    public class TurntableActivityInfo {
        public int ID;
        public int Version;
        public string Title;
        public long StartTime;
        public long EndTime;
        public string Detail;
        public string Lua;
        public XLua.LuaTable LuaScript;
        /// <summary>
        /// Keyed by position in the "Items" array, starting at 0; GetItemIndex reports that
        /// position for a won reward.
        /// </summary>
        public Dictionary<int, ItemInfo> CanGetItems = new Dictionary<int, ItemInfo>();
        /// <summary>
        /// The cost of the n-th purchase sits at key n-1, so Count is also the total number of
        /// purchases.
        /// </summary>
        public Dictionary<int, ItemInfo> BuyInfos = new Dictionary<int, ItemInfo>();
        /// <summary>
        /// Key is a VIP level and value is the number of purchases allowed at that level; "0,1,3"
        /// lets level 2 buy three times.
        /// </summary>
        public Dictionary<int, int> VipLimit = new Dictionary<int, int>();
        public TurntableLimitType LimitType;
        /// <summary>
        /// Only read or written when LimitType is Normal.
        /// </summary>
        private int _HasBuyTimes;

        /// <summary>
        /// hasBuyTimes is written through the HasBuyTimes setter, so a Daily activity stores it in
        /// DailyValue["Turn"] rather than in the field.
        /// </summary>
        public TurntableActivityInfo(JObject json, int hasBuyTimes = 0) {
            ID = json["ID"].AsInt();
            Title = json["Name"].OptString();
            Detail = json["Description"].OptString();
            StartTime = json["StartTime"].AsLong();
            EndTime = json["EndTime"].AsLong();
            // Falls back to Normal when absent; it must be set before HasBuyTimes is assigned
            // below, because the setter branches on it.
            LimitType = json["LimitType"].OptEnum<TurntableLimitType>(TurntableLimitType.Normal);

            Version = json["Version"].AsInt();

            int index = 0;
            foreach (JToken item in json["Items"].OptArray()) {
                // Each entry is an [itemId, amount] pair.
                ItemInfo info = new ItemInfo(item[0].AsInt(), item[1].AsInt());
                CanGetItems.Add(index, info);
                index++;
            }

            index = 0;
            // A part that is not an integer makes int.Parse throw and aborts construction.
            string[] vipLimit = json["VipLimit"].AsString().Split(',');
            foreach (string item in vipLimit) {
                VipLimit.Add(index, int.Parse(item));
                index++;
            }

            index = 0;
            foreach (JToken item in json["Cost"].OptArray()) {
                ItemInfo info = new ItemInfo(item[0].AsInt(), item[1].AsInt());
                BuyInfos.Add(index, info);
                index++;
            }

            // Assigned last so the setter sees the parsed LimitType.
            HasBuyTimes = hasBuyTimes;
        }
        /// <summary>
        /// With three cost entries the activity is sold out once three purchases are counted.
        /// </summary>
        public bool IsSoldOut { get { return HasBuyTimes >= MaxBuyTimes; } }
        /// <summary>
        /// EndTime 0 means the activity has no end.
        /// </summary>
        public bool IsForever { get { return EndTime == 0; } }
        public bool IsInTime {
            get {
                var now = Client.System.NowTimeStamp;
                // Start is inclusive and end exclusive.
                return now >= StartTime && (EndTime == 0 || now < EndTime);
            }
        }

        /// <summary>
        /// An open-ended activity shows only its start followed by "开始" (start); otherwise it shows
        /// start "至" (to) end.
        /// </summary>
        public string GetTimeDesc() {
            if (EndTime == 0)
                return DateTimeExt.ToDateTime(StartTime).ToString("yyyy-M-d HH:mm") + " 开始";
            var s = DateTimeExt.ToDateTime(StartTime).ToString("yyyy-M-d HH:mm");
            var e = DateTimeExt.ToDateTime(EndTime).ToString("yyyy-M-d HH:mm");
            return s + " 至 " + e;
        }

        /// <summary>
        /// Scans rewards in order, matching both item ID and amount, and returns the first match's
        /// position. A null info returns 0, and no match returns CanGetItems.Count.
        /// </summary>
        public int GetItemIndex(ItemInfo info) {
            int index = 0;
            if (info != null) {
                foreach (var item in CanGetItems.Values) {
                    if (item.Data.ID == info.Data.ID && item.Amount == info.Amount) {
                        return index;
                    }
                    index++;
                }
            }
            return index;
        }



        /// <summary>
        /// 最大购买次数
        /// </summary>
        public int MaxBuyTimes { get { return BuyInfos.Count; } }
        /// <summary>
        /// 现在可以购买的次数
        /// </summary>
        public int NowMaxBuyTimes { get { return VipLimit[(int)Client.Me.VIPLevel.Level]; } }
        /// <summary>
        /// 剩余次数
        /// </summary>
        public int RemainBuyTimes { get { return NowMaxBuyTimes - HasBuyTimes; } }
        /// <summary>
        /// 已经购买的次数
        /// </summary>
        public int HasBuyTimes {
            // Daily reads the stored daily value, defaulting to 0; any other limit type counts as
            // 0.
            get {
                switch (LimitType) {
                    case TurntableLimitType.Normal:
                        return _HasBuyTimes;
                    case TurntableLimitType.Daily:
                        return Client.System.DailyValue["Turn"].OptInt(0);
                    default:
                        return 0;
                }
            }
            // For limit types other than Normal and Daily the value is discarded.
            set {
                switch (LimitType) {
                    case TurntableLimitType.Normal:
                        _HasBuyTimes = value;
                        break;
                    case TurntableLimitType.Daily:
                        Client.System.DailyValue["Turn"] = value;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// 当前可购买的购买信息
        /// </summary>
        public ItemInfo NowBuyInfo {
            get {
                // buyIndex is the one-based number of the next purchase; past the last one it
                // clamps to the final cost. With 3 costs, HasBuyTimes 1 gives BuyInfos[1], and
                // HasBuyTimes 3 gives BuyInfos[2].
                int buyIndex = HasBuyTimes + 1;
                if (buyIndex > MaxBuyTimes) {
                    return BuyInfos[MaxBuyTimes - 1];
                }
                return BuyInfos[buyIndex - 1];
            }
        }
        /// <summary>
        /// 获取购买状态
        /// </summary>
        public TurntableBuyState GetBuyState() {
            // The order of checks decides which state is reported, e.g. a sold-out activity
            // reports SoldOut even when it is also out of date. For non-RMB costs, Data.NowAmount
            // is the amount the player owns, compared with the cost's Amount.
            if (NowBuyInfo == null) {
                return TurntableBuyState.None;
            } else if (IsSoldOut) {
                return TurntableBuyState.SoldOut;
            } else if (NowBuyInfo.Data.ItemType == ItemType.RMB && !Client.Config.IsOrderEnable && !Client.Bag.CheckCashTicket((int)NowBuyInfo.Data.NowAmount)) {
                return TurntableBuyState.PayNotEnabled;
            } else if (NowBuyInfo.Data.ItemType == ItemType.RMB && Client.IAP.PayPlugin.IsPaying) {
                return TurntableBuyState.IsPaying;
            } else if (NowBuyInfo.Data.ItemType != ItemType.RMB && NowBuyInfo.Data.NowAmount < NowBuyInfo.Amount) {
                return TurntableBuyState.NoCurrency;
            } else if (!IsForever && !IsInTime) {
                return TurntableBuyState.OutDate;
            } else if (HasBuyTimes >= NowMaxBuyTimes) {
                return TurntableBuyState.NeedVipLevel;
            }
            return TurntableBuyState.CanBuy;
        }
        /// <summary>
        /// 是否可以购买
        /// </summary>
        public bool CanBuy { get { return GetBuyState() == TurntableBuyState.CanBuy; } }
        /// <summary>
        /// 购买
        /// </summary>
        public void Buy(Action<bool, int> onDone = null) {
            // A rejected call still reports back, as (false, -1).
            if (!CanBuy) {
                if (onDone != null) {
                    onDone(false, -1);
                }
                return;
            }
            // RMB costs go through platform payment; every other cost is charged by the server
            // directly.
            if (NowBuyInfo.Data.ItemType != ItemType.RMB) {
                _Buy(onDone);
            } else {
                _Pay(onDone);
            }
        }
        /// <summary>
        /// Sends "Turn"/"Turn" with the activity ID. Msg[0] is the paid currency's new amount,
        /// Msg[1] the won [itemId, amount], Msg[2] the item changes and Msg[3] the new purchase
        /// count. onDone receives the won reward's position, or 0 on failure since the reward stays
        /// null.
        /// </summary>
        private void _Buy(Action<bool, int> onDone = null) {
            PackItem pack = new PackItem() {
                M = "Turn",
                A = "Turn",
                P = new JArray { ID },
                CallBack = (p) => {
                    ItemInfo buyRewardInfo = null;
                    if (p.Success) {
                        // NowBuyInfo is read before HasBuyTimes changes below, so it still refers
                        // to the cost just paid.
                        NowBuyInfo.Data.SetAmount(p.Msg[0].AsInt());
                        JArray arr = p.Msg[1].AsArray();
                        buyRewardInfo = new ItemInfo(arr[0].AsInt(), arr[1].AsInt());
                        var reward1 = new List<RewardItemInfo>();
                        foreach (JToken item in p.Msg[2].AsArray()) {
                            reward1.Add(new RewardItemInfo(item[0].AsInt(), item[1].AsInt()));
                        }
                        // The bag applies the raw change list, and reward1 holds the same pairs as
                        // RewardItemInfo objects.
                        Client.Bag.ApplyItemAmount(p.Msg[2].AsArray(), reward1);
                        HasBuyTimes = p.Msg[3].AsInt();
                        // Sent after the counter update so listeners receive the new count.
                        Client.EventMgr.SendEvent(EventEnum.System_TurntableBuy, HasBuyTimes);
                    }
                    if (onDone != null) {
                        onDone(p.Success, GetItemIndex(buyRewardInfo));
                    }
                }
            };
            WsClient.Ins.AddPack(pack);
        }
        /// <summary>
        /// Checks CanBuy again, then chains RequestOrder, the platform payment and GetReward.
        /// </summary>
        private void _Pay(Action<bool, int> onDone = null) {
            if (!CanBuy) {
                if (onDone != null) {
                    onDone(false, -1);
                }
                return;
            }
            RequestOrder((ret, req) => {
                if (ret) {
                    Client.IAP.PayPlugin.Pay(req, (success) => {
                        // GetReward is still requested after a failed payment, and its onDone
                        // passes the payment's success flag with the reward position.
                        if (!success)
                            if (onDone != null)
                                onDone(false, -1);
                        GetReward((ret1, info) => {
                            if (onDone != null) {
                                onDone(success, GetItemIndex(info));
                            }
                        });
                    });
                } else {
                    if (onDone != null) {
                        onDone(false, -1);
                    }
                }
            });
        }
        /// <summary>
        /// Asks the server for an order. Msg[0] is an order ID looked up in Client.IAP, Msg[1] the
        /// order serial, Msg[2] the amount and Msg[3] optional extra arguments. An unknown order ID
        /// is logged, and the server's success flag is passed on with a null request.
        /// </summary>
        private void RequestOrder(Action<bool, PayOrderReq> onDone) {
            PackItem pack = new PackItem() {
                M = "Turn",
                A = "RequestOrder",
                P = new JArray { ID },
                CallBack = (p) => {
                    PayOrderReq payReq = null;
                    if (p.Success) {
                        int orderID = p.Msg[0].AsInt();
                        PayOrderInfo order = Client.IAP[orderID];
                        if (order != null) {
                            string orderSn = p.Msg[1].AsString();
                            float amount = p.Msg[2].AsFloat();
                            JObject args = p.Msg[3].OptObject();
                            payReq = new PayOrderReq(order.Data, orderSn, 1, amount, args);
                        } else {
                            Debug.LogError("Turntable::RequestOrder order id = " + orderID + " not found!");
                        }
                    }
                    if (onDone != null) {
                        onDone(p.Success, payReq);
                    }
                }
            };
            WsClient.Ins.AddPack(pack);
        }

        /// <summary>
        /// Calls VerifyOrder(null) first, then asks "Turn"/"GetReward" without parameters. The
        /// reply uses the same Msg layout as the direct purchase, but here the won reward itself is
        /// also applied to the bag.
        /// </summary>
        public void GetReward(Action<bool, RewardItemInfo> onDone = null) {
            Client.IAP.VerifyOrder(null);

            PackItem pack = new PackItem() {
                M = "Turn",
                A = "GetReward",
                CallBack = (p) => {
                    RewardItemInfo buyRewardInfo = null;
                    if (p.Success) {
                        NowBuyInfo.Data.SetAmount(p.Msg[0].AsInt());
                        JArray arr = p.Msg[1].AsArray();
                        buyRewardInfo = new RewardItemInfo(arr[0].AsInt(), arr[1].AsInt());
                        // The won reward is applied to the bag separately from the change list in
                        // Msg[2].
                        Client.Bag.ApplyItemAmount(arr, new List<RewardItemInfo>() { buyRewardInfo });
                        var reward2 = new List<RewardItemInfo>();
                        foreach (var item in p.Msg[2].AsArray()) {
                            reward2.Add(new RewardItemInfo(item[0].AsInt(), item[1].AsInt()));
                        }
                        Client.Bag.ApplyItemAmount(p.Msg[2].AsArray(), reward2);
                        HasBuyTimes = p.Msg[3].AsInt();
                        Client.EventMgr.SendEvent(EventEnum.System_TurntableBuy, HasBuyTimes);
                    }
                    if (onDone != null) {
                        onDone(p.Success, buyRewardInfo);
                    }
                }
            };
            WsClient.Ins.AddPack(pack);
        }
        /// <summary>
        /// Exposes this object as the Lua global CurrentActivityInfo only while the chunk runs,
        /// then clears it. The chunk is named "Activity:" plus the ID, and its result is kept only
        /// when it is a table.
        /// </summary>
        protected void ExecLua() {
            if (!string.IsNullOrEmpty(Lua)) {
                var lua = XPlugin.XLua.LuaApp.Ins;
                lua.GetState()["CurrentActivityInfo"] = this;
                object luaScript = lua.DoString(Lua, "Activity:" + ID);
                LuaScript = luaScript as XLua.LuaTable;
                lua.GetState()["CurrentActivityInfo"] = null;
            }
        }
        /// <summary>
        /// Returns the script table's "Com" entry when it is a LuaComponent, and null otherwise or
        /// when no script ran.
        /// </summary>
        public XPlugin.XLua.LuaComponent GetLuaComponent() {
            if (LuaScript != null) {
                return LuaScript["Com"] as XPlugin.XLua.LuaComponent;
            }
            return null;
        }
    }
}
