/*
 * Keeps the client's in-app purchase orders and runs the payment round trips with the server.
 * InitData loads every order definition from the IAP table into a dictionary keyed by order ID,
 * and InitInfo then applies per-player paid counts from the login JSON and installs a default
 * payment plugin. The list and lookup methods filter that shared dictionary for the shop UI.
 * VerifyOrder and GetReward pass paid receipts from the plugin to the server, then apply the
 * returned rewards and consume the receipts. Screen-change events hooked in InitData may pop up a
 * random gift package after a short delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Mono.Data.Sqlite;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using UI;

namespace GameClient
{
    public class ModIAP : ClientModule
    {
        /// <summary>
        /// Filled once per InitData and emptied by ResetData; Dictionary.Add there throws if two
        /// rows share an ID.
        /// </summary>
        protected Dictionary<int, PayOrderInfo> orderList = new Dictionary<int, PayOrderInfo>();


        public IPayPlugin PayPlugin;


        /// <summary>
        /// Reuses the current plugin if it is already a T; otherwise the old plugin's whole
        /// GameObject is destroyed at once, and a new child GameObject named after T is created
        /// under this module to host the new component.
        /// </summary>
        public IPayPlugin SetPayPlugin<T>()
            where T : MonoBehaviour, IPayPlugin
        {
            if (PayPlugin != null)
            {
                if (PayPlugin is T)
                {
                    return PayPlugin;
                }

                GameObject.DestroyImmediate((PayPlugin as MonoBehaviour).gameObject);
            }

            GameObject childGo = new GameObject(typeof(T).Name);
            childGo.transform.parent = gameObject.transform;
            PayPlugin = (IPayPlugin)childGo.AddComponent<T>();
            return PayPlugin;
        }


        /// <summary>
        /// Returns null rather than throwing when the ID is unknown.
        /// </summary>
        public PayOrderInfo this[int id]
        {
            get
            {
                PayOrderInfo result = null;
                orderList.TryGetValue(id, out result);
                return result;
            }
        }

        public List<PayOrderInfo> GetOrderList()
        {
            // Month-card unlock state decides which order types are listed and how gem orders are
            // filtered.
            bool monthCardUnlocked = Client.FuncMgr.GetFunc("MonthCard").Unlocked;
            List<PayOrderInfo> list = new List<PayOrderInfo>();
            foreach (var order in orderList.Values)
            {
                if (order.IsShow)
                {
                    switch (order.Data.OrderType)
                    {
                        case OrderType.Gem:
                            // While the month card is locked, gem orders priced above 648 are
                            // hidden, and a config key "RemoveOrder_<price>" set to anything other
                            // than "false" hides that price.
                            if (!monthCardUnlocked && order.Data.Price > 648)
                                continue;

                            if (Client.Config.GetValue("RemoveOrder_" + order.Data.Price, "false") != "false")
                                continue;

                            // This writes into the shared order data, so once it runs, later
                            // lookups by price see 253 and not 256.
                            if (!monthCardUnlocked && order.Data.Price == 256)
                                order.Data.Price = 253;

                            list.Add(order);
                            break;
                        case OrderType.MonthCard:
                            if (monthCardUnlocked)
                                list.Add(order);
                            break;
                        case OrderType.FakeMonthCard:
                            if (!monthCardUnlocked)
                                list.Add(order);
                            break;
                    }
                }
            }

            // Sorts by OrderIndex ascending. When config "OrderDesc" is "true", two Gem orders are
            // compared in reverse: indexes 1 and 3 give 3 - 1 = 2, so 3 comes first. Mixed types
            // still use ascending order.
            list.Sort((lhs, rhs) =>
            {
                if (lhs == rhs)
                    return 0;

                if (Client.Config.GetValue("OrderDesc", "false") == "true" && lhs.Data.OrderType == rhs.Data.OrderType && lhs.Data.OrderType == OrderType.Gem)
                {
                    return rhs.Data.OrderIndex - lhs.Data.OrderIndex;
                }

                return lhs.Data.OrderIndex - rhs.Data.OrderIndex;
            }
            );
            return list;
        }

        /// <summary>
        /// Copies the values, then drops orders of any other type and any hidden ones; the result
        /// is not sorted.
        /// </summary>
        public List<PayOrderInfo> GetOrderListByType(OrderType type)
        {
            List<PayOrderInfo> list = new List<PayOrderInfo>(orderList.Values);
            list.RemoveAll((el) =>
                {
                    if (el.Data.OrderType == type)
                        return false;

                    return true;
                }
            );
            list.RemoveAll(el => !el.IsShow);
            return list;
        }

        /// <summary>
        /// Returns the first shown Gem or MonthCard order with that price in dictionary enumeration
        /// order, or null. Other types never match.
        /// </summary>
        public PayOrderInfo GetOrderByPrice(int price)
        {
            foreach (var order in orderList.Values)
            {
                if (order.IsShow)
                {
                    switch (order.Data.OrderType)
                    {
                        case OrderType.Gem:
                        case OrderType.MonthCard:
                            if (order.Data.Price == price)
                            {
                                return order;
                            }
                            break;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike GetOrderByPrice, this ignores IsShow and accepts any type.
        /// </summary>
        public PayOrderInfo GetOrderByTypeAndPrice(OrderType type, int price)
        {
            foreach (var order in orderList.Values)
            {
                if (order.Data.OrderType == type && order.Data.Price == price)
                {
                    return order;
                }
            }

            return null;
        }

        /// <summary>
        /// onDone runs directly with true only when no request is queued; when one is queued it is
        /// handed to the pack as OnDone.
        /// </summary>
        public void VerifyOrder(Action<bool> onDone = null)
        {
            bool hasPack = false;
            string orders = PayPlugin.GetPaidOrder();

            if (orders.Length >= 0)
            {
                // The plugin's paid-order string is parsed as an array, and its second element
                // must be an object of receipt metadata.
                JArray paidOrder = JArray.OptParse(orders);

                if (paidOrder.Count >= 2)
                {
                    JArray msg = new JArray();
                    JObject metadata = paidOrder[1].OptObject();
                    // The server expects the metadata as [name, value] pairs. Only string values
                    // are kept, so {"a":"x","b":5} becomes [["a","x"]].
                    foreach (var kv in metadata)
                    {
                        if (kv.Is(JType.String))
                        {
                            msg.Add(new JArray { kv.Name, kv.AsString() });
                        }
                    }

                    // With no string metadata nothing is sent, and the call acts as if there were
                    // nothing to verify.
                    if (msg.Count > 0)
                    {
                        paidOrder[1] = msg;

                        PackItem pack = new PackItem
                        {
                            M = "Pay",
                            A = "VerifyOrder",
                            P = paidOrder,
                            OnDone = onDone,
                            CallBack = _ =>
                            {
                                if (_.Success)
                                {
                                    // The server echoes pairs in Msg[0]; they are rebuilt into an
                                    // object, the inverse of the conversion above, so the plugin
                                    // can consume the receipt.
                                    JArray orders2 = _.Msg[0].AsArray();
                                    JObject metadata2 = new JObject();
                                    foreach (var kv in orders2)
                                    {
                                        metadata2[kv[0].AsString()] = kv[1].OptString();
                                    }

                                    PayPlugin.ConsumeOrder(metadata2);
                                }
                            }
                        };

                        WsClient.Ins.AddPack(pack);
                        hasPack = true;
                    }
                }
            }

            if (!hasPack && onDone != null)
                onDone(true);
        }

        /// <summary>
        /// VerifyOrder is queued first so that any pending receipt reaches the server before the
        /// reward request.
        /// </summary>
        public void GetReward(Action<bool, bool> onDone)
        {
            VerifyOrder(null);

            WsClient.Ins.AddPack(new PackItem
            {
                M = "Pay",
                A = "GetReward",
                CallBack = _ =>
                {
                    bool hasPack = false;
                    // The reply layout is Msg[0] the list of [orderID, paidTimes] pairs, Msg[1]
                    // and Msg[2] the VIP values, Msg[3] the item amounts and Msg[4] the cash
                    // consumption total. An empty Msg[0] means nothing to apply.
                    if (_.Success && _.Msg[0].AsArray().Count > 0)
                    {
                        hasPack = true;

                        Client.Me.VIPLevel.SetValue(_.Msg[1].AsInt(), _.Msg[2].AsInt());

                        Client.Bag.ApplyItemAmount(_.Msg[3].AsArray());
                        // The total is stored encoded through the anti-cheat int wrapper, not as a
                        // plain int.
                        Client.Me.CashConsume = XPlugin.Security.AntiCheatValue.cint.Encode(_.Msg[4].AsInt());

                        foreach (var el in _.Msg[0].AsArray())
                        {
                            int orderID = el[0].AsInt();
                            int paiedTimes = el[1].AsInt();
                            PayOrderInfo order = this[orderID];
                            order.PaiedTimes = paiedTimes;
                            // One System_OrderPaied event is sent per updated order, with the
                            // order ID as its only argument.
                            Client.EventMgr.SendEvent(GameClient.EventEnum.System_OrderPaied, new object[]{
                                order.Data.ID
                            });
                        }
                    }

                    // The second flag tells the caller whether any paid orders were applied, apart
                    // from whether the request succeeded.
                    if (onDone != null)
                        onDone(_.Success, hasPack);
                }
            });
        }


        /// <summary>
        /// On success the CashTicket item's amount is set to the count the server returns in
        /// Msg[0].
        /// </summary>
        public void ConsumeCashTicket(string cpOrderID, Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Pay",
                A = "ConsumeCashTicket",
                P = new JArray { cpOrderID },
                OnDone = onDone,
                CallBack = (PackItem _) =>
                {
                    if (_.Success)
                    { 
                        var pItem = Client.Item.FindItemByType(ItemType.CashTicket);
                        pItem.SetAmount(_.Msg[0].AsInt());
                    }
                }
            });
        }

        #region Data

        public override void InitData(DbAccess db)
        {
            SqliteDataReader reader = db.ReadFullTable("IAP");

            // Each row becomes a PayOrderData wrapped in a PayOrderInfo; reading stops at the end
            // of the table.
            while (reader.Read())
            {
                PayOrderData data = new PayOrderData(reader);
                PayOrderInfo info = new PayOrderInfo(data);
                orderList.Add(info.Data.ID, info);
            }


            // These handlers are removed in ResetData, so each InitData should be paired with one
            // ResetData to avoid double popups.
            MainNGUIController.Instance.OnBack += OnPopBackByMainDelay;
            MainNGUIController.Instance.AfterShow += OnPopBeforeDlgShowDelay;
        }

        public override void ResetData()
        {
            orderList.Clear();

            if (PayPlugin != null)
            {
                PayPlugin.ResetState();
            }

            MainNGUIController.Instance.OnBack -= OnPopBackByMainDelay;
            MainNGUIController.Instance.AfterShow -= OnPopBeforeDlgShowDelay;
        }

        #endregion

        #region Info

        public override void InitInfo(JObject json)
        {
            // IAPList maps order IDs, as string keys, to objects whose "Ticket" value is the paid
            // count.
            var dic = json["IAP"].OptObject();

            if (dic != null)
            {
                JObject iapList = dic["IAPList"].OptObject();
                foreach (JToken iapItem in iapList)
                {
                    // int.Parse throws on a key that is not numeric; IDs not in the loaded table
                    // are skipped.
                    int id = int.Parse(iapItem.Name);
                    PayOrderInfo info = this[id];
                    if (info != null)
                        info.PaiedTimes = iapItem["Ticket"].AsInt();
                }
            }

            // SDKPay is installed only when no plugin has been set yet, so a plugin chosen earlier
            // through SetPayPlugin is kept.
            if (PayPlugin == null)
            {
                SetPayPlugin<SDKPay>();
            }
        }

        /// <summary>
        /// Clears paid counts but keeps the loaded order definitions.
        /// </summary>
        public override void ResetInfo()
        {
            foreach (PayOrderInfo info in orderList.Values)
            {
                info.PaiedTimes = 0;
            }
        }

        #endregion

        #region 授权礼包弹出

        /// <summary>
        /// Transitions into or out of the gift dialog are ignored, so that closing a popup cannot
        /// trigger another one.
        /// </summary>
        public void OnPopBackByMainDelay(MainNGUIType last, MainNGUIType now)
        {
            if (last.dialog == DialogType.GiftBuy || now.dialog == DialogType.GiftBuy)
                return;

            StartCoroutine(OnPopBackByMain(last, now));
        }

        public IEnumerator OnPopBackByMain(MainNGUIType last, MainNGUIType now)
        {
            // The short wait lets the screen change settle before its state is checked.
            yield return new WaitForSeconds(0.1f);

            // The popup appears only on the bare main menu with no dialog or help overlay showing.
            if (!HelpRootController.instance.IsShowing()
                && now.menu == MenuType.Main && now.dialog == DialogType.None)
            {
                float popOdds = Client.System.GetMiscValue<float>("Popup.MainOdds");
                GiftPackage package = ChooseGiftPackage(popOdds);

                if (package != null)
                {
                    GiftBuyDialog.Show(package);
                }
            }
        }

        public void OnPopBeforeDlgShowDelay(MainNGUIType last, MainNGUIType now)
        {
            if (last.dialog == DialogType.GiftBuy || now.dialog == DialogType.GiftBuy)
                return;

            StartCoroutine(OnPopupBeforeDlgShow(last, now));
        }

        /// <summary>
        /// The same gift roll, used after a campaign defeat or when going from the glory defeat
        /// screen to the best-ranking dialog; a package is chosen only for those screens.
        /// </summary>
        IEnumerator OnPopupBeforeDlgShow(MainNGUIType last, MainNGUIType now)
        {
            yield return new WaitForSeconds(0.2f);

            float popOdds = 0;
            GiftPackage package = null;

            if (now.menu == MenuType.Defeat ||
                (last.menu == MenuType.GloryDefeat && now.dialog == DialogType.HonorgroundBestRanking) 
                )
            {
                popOdds = Client.System.GetMiscValue<float>("Popup.CampaignDefeatOdds");
                package = ChooseGiftPackage(popOdds);
            }

            if (package != null)
            {
                GiftBuyDialog.Show(package);
            }
        }

        /// <summary>
        /// Rolls a float in [0, 1] and passes when the roll is at most popOdds: with odds 0.3, a
        /// roll of 0.25 picks a package and 0.4 returns null.
        /// </summary>
        private GiftPackage ChooseGiftPackage(float popOdds)
        {
            float odds = UnityEngine.Random.Range(0f, 1f);

            GiftPackage package = null;
            if (odds <= popOdds)
            {
                var packages = Client.GiftPackage.GetCanBuyPackageList(true);

                if (packages.Count > 0)
                {
                    // The integer Range excludes its upper bound, so the index always falls within
                    // the list.
                    int rIndex = UnityEngine.Random.Range(0, packages.Count);

                    package = packages[rIndex];
                }
            }

            return package;
        }
        #endregion
    }

    public class PayOrderData
    {
        public int ID;
        public int OrderIndex;
        public OrderType OrderType;
        public PayOrderData ParentOrder;
        public string Name;
        public SpriteData Icon;
        public string Description;
        public int Price;
        public string Unit;
        public ItemData Item;
        public int Amount;
        public ItemData ExItem;
        public int ExAmount;
        public int BuyLimit;
        public bool IsDouble;
        public bool IsRecommend;
        public string AppStoreID;

        /// <summary>
        /// Resolved through Client.IAP on each access, so it reflects the current paid state.
        /// </summary>
        public PayOrderInfo MyInfo
        {
            get
            {
                return Client.IAP[ID];
            }
        }

        public PayOrderData(SqliteDataReader reader)
        {
            ID = (int)reader.GetValue("ID");
            OrderIndex = (int)reader.GetValue("OrderIndex");
            OrderType = (OrderType)reader.GetValue("OrderType");

            // The parent is looked up through Client.IAP while rows are still loading, so it is
            // set only if that lookup already returns an entry; otherwise ParentOrder stays null.
            int? parentID = reader.GetNullable<int>("ParentOrder");
            if (parentID.HasValue)
            {
                var parentOrderInfo = Client.IAP[parentID.Value];
                if (parentOrderInfo != null)
                {
                    ParentOrder = parentOrderInfo.Data;
                }
            }

            Name = (string)reader.GetValue("Name");
            Icon = Client.Icon[(int)reader.GetValue("Icon")];
            Description = (string)reader.GetValue("Description");
            Price = (int)reader.GetValue("Price");
            Unit = (string)reader.GetValue("Unit");
            Item = Client.Item[(int)reader.GetValue("Item")];
            Amount = (int)reader.GetValue("Amount");
            // ExAmount is read only when an extra item is present; otherwise it keeps its default
            // 0.
            int? exItemID = reader.GetNullable<int>("ExItem");
            if (exItemID.HasValue)
            {
                ExItem = Client.Item[exItemID.Value];
                ExAmount = (int)reader.GetValue("ExAmount");
            }
            BuyLimit = (int)reader.GetValue("BuyLimit");
            IsRecommend = (bool)reader.GetValue("IsRecommend");
            IsDouble = (bool)reader.GetValue("IsDouble");
            AppStoreID = (string)reader.GetValue("AppStoreID");
        }
    }
}
