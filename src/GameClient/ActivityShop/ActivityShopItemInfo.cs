/*
 * Represents one slot of an activity shop, built from a positional server array, and decides
 * whether it can be bought. GetBuyState checks the conditions in a fixed order, and the first
 * failure wins. Buy sends priced-in-RMB items through _Pay. _Pay chains RequestOrder, the pay
 * plugin, Client.ActivityShop.GetReward and a SetBuyTimes packet. All other items go through _Buy
 * as a single packet. Every path reports through the optional onDone callback.
 */
using XPlugin.Data.Json;
using XPlugin.Security;
using System;
using System.Collections.Generic;

namespace GameClient
{
    public class ActivityShopItemInfo
    {
        public ItemInfo Item;
        /// <summary>
        /// Position of this item in the shop's list; the server uses it with Shop.ID to identify
        /// the slot.
        /// </summary>
        public int Slot;
        public ActivityShopInfo Shop;
        public ItemInfo Currency;
        public int Discount;
        public int TotalBuyTimes;
        public int HasBuyTimes;
        public int NeedVip;
        public int NeedConsume;
        public ActivityShopItemState State;

        public ActivityShopItemInfo(ActivityShopInfo shop,JArray info,int slot)
        {
            Shop = shop;
            Slot = slot;
            // Array layout: item id and amount, state, discount, buy limit, currency id and price,
            // and times already bought. An optional ninth value holds the VIP requirement, and
            // NeedVip stays 0 without it.
            Item = new ItemInfo(info[0].AsInt(), info[1].AsInt());
            State = info[2].AsEnum<ActivityShopItemState>();
            Discount = info[3].AsInt();
            TotalBuyTimes = info[4].AsInt();
            Currency = new ItemInfo(info[5].AsInt(), info[6].AsInt());
            HasBuyTimes = info[7].AsInt();
            if (info.Count > 8)
            {
                NeedVip = info[8].AsInt();
            }
            // The cash-consume requirement comes from the owning shop's name threshold, copied
            // once at construction.
            NeedConsume = shop.NeedConsume;
        }

        /// <summary>
        /// 是否是购买虚拟货币
        /// </summary>
        public bool IsRMB
        {
            get { return Currency.Data.ItemType == ItemType.RMB; }
        }

        /// <summary>
        /// 该物品为无限购
        /// </summary>
        public bool IsNotLimited
        {
            // A limit of 0 means unlimited, so IsSoldOut is never true for such items.
            get { return TotalBuyTimes == 0; }
        }

        /// <summary>
        /// 已购物品无法继续购买了
        /// </summary>
        public bool IsSoldOut
        {
            // For example, a limit of 3 with 3 purchases already made is sold out.
            get { return !(IsNotLimited) && HasBuyTimes >= TotalBuyTimes; }
        }

        public bool IsFree
        {
            get { return Currency.Amount == 0; }
        }

        public bool CanBuy
        {
            get { return (GetBuyState() == ActivityShopBuyState.CanBuy); }
        }

        public ActivityShopBuyState GetBuyState()
        {
            if (IsSoldOut)
            {
                return ActivityShopBuyState.SoldOut;
            }
            // RMB items skip the currency-balance check. They fail only when ordering is disabled
            // and no cash ticket covers the price, or while another payment is running.
            if (IsRMB)
            {
                if (!Client.Config.IsOrderEnable && !Client.Bag.CheckCashTicket(Currency.Amount))
                {
                    return ActivityShopBuyState.PayNotEnabled;
                }
                if (Client.IAP.PayPlugin.IsPaying)
                {
                    return ActivityShopBuyState.IsPaying;
                }
            }
            else if (Currency.Data.NowAmount < Currency.Amount)
            {
                return ActivityShopBuyState.NoCurrency;
            }
            // VIP level and cash consumption are checked for every item after the payment checks.
            if (Client.Me.VIPLevel < NeedVip)
            {
                return ActivityShopBuyState.NeedVipLevel;
            }
            if (Client.Me.CashConsume < NeedConsume)
            {
                return ActivityShopBuyState.NeedCashConsum;
            }
            return ActivityShopBuyState.CanBuy;
        }

        public void Buy(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            // Rechecks the state so callers get false without any request being sent.
            if (!CanBuy)
            {
                if (onDone != null)
                {
                    onDone(false, null);
                }
                return;
            }
            if (IsRMB)
            {
                _Pay(onDone);
            }
            else
            {
                _Buy(onDone);
            }
        }

        /// <summary>
        /// 购买
        /// </summary>
        private void _Buy(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            var pack = new PackItem();
            pack.M = "ActivityShop";
            pack.A = "Buy";
            pack.P = new JArray() { Shop.ID, Slot };
            pack.CallBack = (p) =>
            {
                if (p.Success)
                {
                    // The response holds the new currency balance, the item amounts to apply to
                    // the bag with the reward list, and the new purchase count. The event is sent
                    // after onDone runs.
                    Currency.Data.SetAmount(p.Msg[0].AsInt());
                    var rewardList = new List<RewardItemInfo>();
                    rewardList.Add(new RewardItemInfo(Item));
                    Client.Bag.ApplyItemAmount(p.Msg[1].AsArray(), rewardList);
                    HasBuyTimes = p.Msg[2].AsInt();
                    if (onDone != null)
                    {
                        onDone(true, rewardList);
                    }
                    Client.EventMgr.SendEvent(EventEnum.ActivityShop_BuyItem, Shop.ID, Item.Data.ID);
                }
                else if (onDone != null)
                {
                    onDone(false, null);
                }
            };
            WsClient.Ins.AddPack(pack);
        }

        /// <summary>
        /// 充值
        /// </summary>
        private void _Pay(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            // Payment first obtains a server order and then hands it to the platform pay plugin.
            // After payment succeeds, it collects the rewards and finally asks the server to
            // record the purchase count.
            RequestOrder((ret, req) =>
            {
                if (ret)
                {
                    Client.IAP.PayPlugin.Pay(req, (success) =>
                    {
                        if (success)
                        {
                            Client.ActivityShop.GetReward((isSuccess, list) =>
                            {
                                if (isSuccess)
                                {
                                    var pack = new PackItem();
                                    pack.M = "ActivityShop";
                                    pack.A = "SetBuyTimes";
                                    pack.P = new JArray() { Shop.ID, Slot };
                                    pack.CallBack = (p2) =>
                                    {
                                        if (p2.Success)
                                        {
                                            // onDone gets SetBuyTimes's success together with the
                                            // rewards returned by GetReward.
                                            HasBuyTimes = p2.Msg[0].AsInt();
                                        }
                                        if (onDone != null)
                                        {
                                            onDone(p2.Success, list);
                                        }
                                    };
                                    WsClient.Ins.AddPack(pack);
                                }
                            });

                        }
                        else
                        {
                            if (onDone != null)
                            {
                                onDone(false, null);
                            }
                        }
                    });
                }
                else
                {
                    if (onDone != null)
                    {
                        onDone(false, null);
                    }
                }
            });
        }

        private void RequestOrder(Action<bool, PayOrderReq> onDone)
        {
            var pack = new PackItem();
            pack.M = "ActivityShop";
            pack.A = "RequestOrder";
            pack.P = new JArray() { Shop.ID, Slot };
            pack.CallBack = (p) =>
            {
                // req stays null on failure, or when the returned product id has no entry in
                // Client.IAP. The response lists product id, order number, total price and an
                // optional attach object. Quantity is fixed at 1.
                PayOrderReq req = null;
                if (p.Success)
                {
                    var sendProductID = p.Msg[0].AsInt();
                    var info = Client.IAP[sendProductID];
                    if (info != null)
                    {
                        var receiveOrderNO = p.Msg[1].AsString();
                        var receiveTotalPrice = p.Msg[2].AsFloat();
                        var receiveAttach = p.Msg[3].OptObject();
                        req = new PayOrderReq(info.Data,receiveOrderNO, 1, receiveTotalPrice, receiveAttach);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("[Client] ActivityShop OrderID=" + sendProductID + " Not Found!");
                    }
                }
                if (onDone != null)
                {
                    onDone(p.Success, req);
                }
            };
            WsClient.Ins.AddPack(pack);
        }

    }
}
