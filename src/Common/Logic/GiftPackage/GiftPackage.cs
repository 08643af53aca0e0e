/*
 * Models one gift package built from a JSON object, and ToJson writes it back under the same keys.
 * Stock, time window, free and real-money flags are derived from its fields. Where the purchase
 * count is stored depends on LimitType: a private field for Normal and Server, or the daily value
 * "Package_"+ID for Daily. GetBuyState checks the conditions in a fixed order. Buy uses that
 * check, then either sends a server Buy request for in-game currency, or requests an order, runs
 * the pay plugin and fetches rewards through Client.GiftPackage. The package's notify mark stays
 * lit until Read marks it read.
 */
using XPlugin.Data.Json;
using XPlugin.Security;
using System;
using System.Collections.Generic;

namespace GameClient
{
    /// <summary>
    /// 超值礼包
    /// </summary>
    public class GiftPackage
    {
        /// <summary>
        /// The constructor makes this mark a child of Client.GiftPackage's mark, and CheckNotify
        /// switches it on while the package is unread.
        /// </summary>
        public NotifyMark NotifyMark = new NotifyMark();

        /// <summary>
        /// ID
        /// </summary>
        public int ID;

        /// <summary>
        /// 版本
        /// </summary>
        public int Version;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 介绍
        /// </summary>
        public string Desc;

        /// <summary>
        /// 状态
        /// </summary>
        public GiftPackageStatus Status;

        /// <summary>
        /// 图片
        /// </summary>
        public SpriteData Icon;

        /// <summary>
        /// 排序优先级
        /// </summary>
        public int Sort;

        /// <summary>
        /// 开始时间
        /// </summary>
        public long StartTime;

        /// <summary>
        /// 结束时间
        /// </summary>
        public long EndTime;

        /// <summary>
        /// 限购类型
        /// </summary>
        public GiftPackageLimitType LimitType;

        /// <summary>
        /// 是否发布后主动弹出一次
        /// </summary>
        public bool isPopup;

        /// <summary>
        /// 限购次数
        /// </summary>
        public int TotalBuyTimes;

        /// <summary>
        /// 折扣
        /// </summary>
        public int Discount;

        /// <summary>
        /// 需求VIP等级
        /// </summary>
        public int NeedVip;

        /// <summary>
        /// 货币类型/ItemTypeRaceCoin.元宝,ItemType.
        /// </summary>
        public ItemInfo Currency;

        /// <summary>
        /// 礼包内容
        /// </summary>
        public List<ItemInfo> Items;

        /// <summary>
        /// (人民币使用时)充值配置
        /// </summary>
        public PayOrderData OrderData;

        /// <summary>
        /// 该礼包是否已经读取
        /// </summary>
        public bool IsRead;

        #region ExtraProperty

        /// <summary>
        /// Used only when LimitType is Normal or Server.
        /// </summary>
        int _HasBuyTimes;

        /// <summary>
        /// 已购买次数(根据类型不同获取方式不同)
        /// </summary>
        public int HasBuyTimes
        {
            get
            {
                // Daily packages keep their count in the daily store under "Package_"+ID,
                // defaulting to 0, and any other limit type always reports 0.
                switch (LimitType)
                {
                    case GiftPackageLimitType.Normal:
                    case GiftPackageLimitType.Server:
                        return _HasBuyTimes;
                    case GiftPackageLimitType.Daily:
                        return Client.System.DailyValue["Package_" + ID].OptInt(0);
                    default:
                        return 0;
                }
            }
            set
            {
                // For limit types other than Normal, Server and Daily, the assigned value is
                // dropped.
                switch (LimitType)
                {
                    case GiftPackageLimitType.Normal:
                    case GiftPackageLimitType.Server:
                        _HasBuyTimes = value;
                        break;
                    case GiftPackageLimitType.Daily:
                        Client.System.DailyValue["Package_" + ID] = value;
                        break;
                }
            }
        }

        /// <summary>
        /// 库存是否卖完
        /// </summary>
        public bool IsSoldOut
        {
            get
            {
                // With TotalBuyTimes 3 and HasBuyTimes 3, the check 3 < 3 fails, so the package is
                // sold out. A TotalBuyTimes of 0 means unlimited and is never sold out.
                return !IsNotLimited && !(HasBuyTimes < TotalBuyTimes);
            }
        }

        /// <summary>
        /// 是否不限量
        /// </summary>
        public bool IsNotLimited
        {
            get
            {
                return TotalBuyTimes == 0;
            }
        }

        /// <summary>
        /// 是否永久上线
        /// </summary>
        public bool IsForever
        {
            get
            {
                return EndTime == 0;
            }
        }

        /// <summary>
        /// 当前时间是否在开放范围
        /// </summary>
        public bool IsInTime
        {
            get
            {
                long now = Client.System.NowTimeStamp;
                // StartTime is inclusive and EndTime exclusive. With StartTime 100 and EndTime
                // 200, a now of 200 is already outside the window, and an EndTime of 0 has no end.
                return now >= StartTime && (EndTime == 0 || now < EndTime);
            }
        }

        /// <summary>
        /// 距离结束的剩余时间
        /// </summary>
        /// <returns></returns>
        public TimeSpan LeftTime()
        {
            // For a forever package the result is the current timestamp itself as a span.
            // Otherwise it is EndTime minus now: with EndTime 1000 and now 400 that gives 600
            // seconds, and it turns negative once now passes EndTime.
            TimeSpan left = TimeSpan.FromSeconds(Client.System.NowTimeStamp);
            if (!IsForever)
            {
                left = TimeSpan.FromSeconds(EndTime - Client.System.NowTimeStamp);
            }
            return left;
        }

        /// <summary>
        /// 是否免费
        /// </summary>
        public bool IsFree
        {
            get
            {
                return Currency.Amount == 0;
            }
        }

        /// <summary>
        /// 是否需要充值
        /// </summary>
        public bool IsRMB
        {
            get
            {
                // Real-money packages are those whose currency item has ItemType.RMB.
                return Currency.Data.ItemType == ItemType.RMB;
            }
        }

        #endregion

        /// <summary>
        /// 解析超值礼包
        /// </summary>
        /// <param name="json"></param>
        public GiftPackage(JObject json)
        {

            ID = json["ID"].AsInt();
            Name = json["Name"].AsString();
            Version = json["Version"].AsInt();
            Desc = json["Description"].AsString();
            Status = json["Status"].AsEnum<GiftPackageStatus>();
            Icon = Client.Icon[json["Icon"].AsInt()];
            Sort = json["Sort"].AsInt();
            StartTime = json["StartTime"].AsLong();
            EndTime = json["EndTime"].AsLong();
            LimitType = json["LimitType"].AsEnum<GiftPackageLimitType>();
            isPopup = json["IsPopup"].OptBool();
            TotalBuyTimes = json["TotalBuyTimes"].AsInt();
            Discount = json["Discount"].AsInt();
            NeedVip = json["VipLevel"].AsInt();
            // Currency has to be set before IsRMB is read just below, because IsRMB reads
            // Currency.Data.
            Currency = new ItemInfo(json["CurrencyID"].AsInt(), json["CurrencyAmount"].AsInt());
            if (IsRMB)
            {
                // The matching order is found by MallPackage type and the price as an int. If none
                // is found, OrderData stays null.
                PayOrderInfo order = Client.IAP.GetOrderByTypeAndPrice(OrderType.MallPackage, (int)Currency.Amount);
                if (order != null)
                {
                    OrderData = order.Data;
                }
            }

            Items = new List<ItemInfo>();
            Items.Clear();
            // Each entry is a two-element array holding an item ID and then an amount.
            foreach (JToken item in json["Items"].AsArray())
            {
                Items.Add(new ItemInfo(item[0].AsInt(), item[1].AsInt()));
            }
            IsRead = json["IsRead"].OptBool();

            // Client.GiftPackage must already exist when a package is parsed, because its mark
            // becomes this mark's parent.
            NotifyMark.SetParentNotify(Client.GiftPackage.NotifyMark);
        }

        /// <summary>
        /// 转换为JObject
        /// </summary>
        public JObject ToJson()
        {
            // Enums are written as ints, Icon as its ID and items as [id, amount] pairs, which
            // matches what the constructor reads back.
            JObject ret = new JObject();
            ret["ID"] = ID;
            ret["Name"] = Name;
            ret["Version"] = Version;
            ret["Description"] = Desc;
            ret["Status"] = (int)Status;
            ret["Icon"] = Icon.ID;
            ret["Sort"] = Sort;
            ret["StartTime"] = StartTime;
            ret["EndTime"] = EndTime;
            ret["LimitType"] = (int)LimitType;
            ret["IsPopup"] = isPopup;
            ret["TotalBuyTimes"] = TotalBuyTimes;
            ret["Discount"] = Discount;
            ret["VipLevel"] = NeedVip;
            ret["CurrencyID"] = Currency.Data.ID;
            ret["CurrencyAmount"] = Currency.Amount.Value;
            JArray items = new JArray();
            foreach (var item in Items)
            {
                JArray piece = new JArray();
                piece.Add(item.Data.ID);
                piece.Add((int)item.Amount);
                items.Add(piece);
            }
            ret["Items"] = items;
            ret["IsRead"] = IsRead;

            return ret;
        }

        /// <summary>
        /// 返回购买状态码.若超值礼包已购买返回状态码，以免还调用GiftPackage.Buy，降低网络失败风险
        /// </summary>
        public GiftPackageBuyState GetBuyState()
        {
            // The checks run in this order, and the first one that fails decides the state. A
            // sold-out real-money package reports SoldOut even when paying is disabled, and an
            // expired package with too little currency reports NoCurrency, not OutDate.
            if (IsSoldOut)
                return GiftPackageBuyState.SoldOut;

            if (IsRMB)
            {
                // PayNotEnabled is returned only when ordering is off in config and the
                // cash-ticket check for the price also fails.
                if(!Client.Config.IsOrderEnable && !Client.Bag.CheckCashTicket((int)Currency.Amount))
                {
                    return GiftPackageBuyState.PayNotEnabled;
                }

                // Blocks a second real-money purchase while the pay plugin is still busy.
                if (Client.IAP.PayPlugin.IsPaying)
                    return GiftPackageBuyState.IsPaying;
            }
            else
            {
                // In-game currency is checked by comparing the player's current amount with the
                // price.
                if (Currency.Data.NowAmount < (int)Currency.Amount)
                    return GiftPackageBuyState.NoCurrency;
            }

            if (!IsForever && !IsInTime)
            {
                return GiftPackageBuyState.OutDate;
            }

            // The player's VIP level is cast through LevelModel to int before being compared with
            // NeedVip.
            if ((int)(LevelModel)Client.Me.VIPLevel < NeedVip)
            {
                return GiftPackageBuyState.NeedVipLevel;
            }

            return GiftPackageBuyState.CanBuy;
        }

        /// <summary>
        /// 该超值礼包是否可以购买
        /// </summary>
        public bool CanBuy
        {
            get
            {
                return GetBuyState() == GiftPackageBuyState.CanBuy;
            }
        }

        /// <summary>
        /// 购买超值礼包
        /// </summary>
        /// <param name="onDone">购买完成回调</param>
        public void Buy(Action<bool,List<RewardItemInfo>> onDone = null)
        {
            // Rejected purchases report (false, null) right away, without any network request.
            if(!CanBuy)
            {
                if (onDone != null)
                    onDone(false,null);
                       
                return;
            }
            
            if (!IsRMB)
            {
                _Buy(onDone);
            }
            else
            {
                _Pay(onDone);
            }
        }

        /// <summary>
        /// On success the reply is read by position: Msg[0] is the new currency balance, Msg[1] the
        /// item amounts applied to the bag along with the reward list, and Msg[2] the new purchase
        /// count. On failure onDone gets a null list.
        /// </summary>
        void _Buy(Action<bool,List<RewardItemInfo>> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "GiftPackage",
                A = "Buy",
                P = new JArray
                {
                    ID,
                },
                CallBack = delegate (PackItem pack)
                {
                    List<RewardItemInfo> items = null;

                    if (pack.Success)
                    {
                        // 消耗资源，处理物品
                        Currency.Data.SetAmount(pack.Msg[0].AsInt());
                        items = new List<RewardItemInfo>();
                        foreach (ItemInfo item in Items)
                        {
                            items.Add(new RewardItemInfo(item));
                        }
                        Client.Bag.ApplyItemAmount(pack.Msg[1].AsArray(), items);
                       
                        // Assigning through HasBuyTimes sends the count to the field or to the
                        // daily store, depending on LimitType.
                        HasBuyTimes = pack.Msg[2].AsInt();
                    }

                    if (onDone != null)
                        onDone(pack.Success,items);
                }
            }, false);
        }

        void _Pay(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            // The state is checked again here, so _Pay also guards itself against callers other
            // than Buy.
            if(!CanBuy)
            {
                if (onDone != null)
                    onDone(false, null);

                return;
            }
            
            // Payment is a chain of steps: the server creates an order, the pay plugin charges it,
            // and then rewards are fetched.
            RequestOrder(delegate(bool ret, PayOrderReq req)
            {
                if (!ret)
                {
                    if (onDone != null)
                        onDone(false,null);
                    return;
                }

                Client.IAP.PayPlugin.Pay(req, delegate(bool success)
                    {
                        if (!success && onDone != null)
                        {
                            onDone(false, null);
                        }

                        // Rewards are fetched after the plugin reports back, whatever the result.
                        // The final onDone passes the plugin's success flag, not GetReward's own
                        // result.
                        Client.GiftPackage.GetReward((ret1, list) =>
                            {
                                if (onDone != null)
                                    onDone(success, list);
                            }
                        );
                    }
                );
            });
        }

        /// <summary>
        /// 请求充值订单
        /// </summary>
        /// <param name="onDone">处理完成回调</param>
        private void RequestOrder(Action<bool, PayOrderReq> onDone)
        {
            // The reply holds the order ID in Msg[0], looked up in Client.IAP, then the serial,
            // the amount as a float, and optional extra arguments in Msg[3].
            WsClient.Ins.AddPack(new PackItem
            {
                M = "GiftPackage",
                A = "RequestOrder",
                P = new JArray
                {
                    ID,
                },
                CallBack = delegate (PackItem pack)
                {
                    PayOrderReq req = null;
                    if (pack.Success)
                    {
                        int orderID = pack.Msg[0].AsInt();
                        PayOrderInfo order = Client.IAP[orderID];
                        if (order != null)
                        {
                            string serial = pack.Msg[1].AsString();
                            float amount = pack.Msg[2].AsFloat();
                            JObject args = pack.Msg[3].OptObject();
                            req = new PayOrderReq(order.Data, serial, 1, amount, args);
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("GiftPackage::RequestOrder order id = " + orderID + " not found!");
                        }
                    }

                    // req is null when the request failed or when the order ID is unknown here,
                    // but onDone still receives pack.Success as sent by the server.
                    if (onDone != null)
                        onDone(pack.Success, req);
                }
            }, false);
        }

        /// <summary>
        /// 读取超值礼包
        /// </summary>
        public void Read()
        {
            // The guard makes repeated reads do nothing, so the index is saved only on the first
            // read.
            if(!IsRead)
            {
                IsRead = true;
                // CheckNotify runs after IsRead is set, so the mark turns off before
                // Client.GiftPackage.SaveIndex is called.
                CheckNotify();
                Client.GiftPackage.SaveIndex();
            }
        }

        /// <summary>
        /// 检查超值礼包通知
        /// </summary>
        public void CheckNotify()
        {
            // The mark is on exactly while the package is unread.
            NotifyMark.ChangeNotify(!IsRead);
        }
    }
}
