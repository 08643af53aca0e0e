/*
 * Manages one altar's summoning. Free calls are limited by a daily count and a cooldown timestamp,
 * and paid single and ten calls are priced in the altar's currency. The free-call state comes from
 * the server through SetFreeState, which also updates a notify mark whose parent is Client.Altar's
 * mark. Paid calls share Call, which applies the returned currency amount, rewards and bag changes
 * and sends an event with the call count. GetDisplayItemList groups the altar's possible items by
 * type for display.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 神坛：免费、单次、十连召唤
    /// </summary>
    public class AltarInfo
    {
        public AltarData Data;
        public NotifyMark NotifyMark = new NotifyMark();

        /// <summary>
        /// 今日已用免费次数
        /// </summary>
        protected int freeTimes;

        /// <summary>
        /// 下次可免费召唤的时间戳
        /// </summary>
        protected long nextFreeTime;

        public AltarInfo(AltarData data)
        {
            Data = data;
            NotifyMark.SetParentNotify(Client.Altar.NotifyMark);
        }

        public SystemFunc GetFunc()
        {
            return Client.FuncMgr.GetFunc("Altar." + Data.ID);
        }

        public bool HasFreeChance
        {
            // A free call exists only when a cooldown is configured; FreeCD 0 means no free call
            // at all.
            get { return Data.FreeCD > 0; }
        }

        public int RemainFreeTimes
        {
            // With FreeLimit 0, meaning no daily cap, this reports 0, so callers check FreeLimit
            // before treating 0 as used up. A limit of 5 with 7 used is clamped to 0.
            get { return Data.FreeLimit > 0 ? Math.Max(Data.FreeLimit - freeTimes, 0) : 0; }
        }

        /// <summary>
        /// 距下次免费召唤的秒数
        /// </summary>
        public long FreeCDTime
        {
            get
            {
                // Once the daily free calls are used up there is no countdown, so 0 is returned
                // even if nextFreeTime is still ahead.
                if (Data.FreeLimit > 0 && RemainFreeTimes <= 0)
                    return 0;
                long time = nextFreeTime - Client.System.NowTimeStamp;
                return time > 0 ? time : 0;
            }
        }

        public bool CanFreeCall
        {
            get
            {
                if (!HasFreeChance)
                    return false;
                if (Data.FreeLimit > 0 && RemainFreeTimes <= 0)
                    return false;
                // Free calls with no daily cap are limited only by the cooldown timestamp.
                return nextFreeTime <= Client.System.NowTimeStamp;
            }
        }

        public bool CanCall_1
        {
            // Compares the currency's current amount with the discounted price, not the base cost.
            get { return Data.Currency.NowAmount >= Data.Call_1.GetDiscountCost(); }
        }

        public bool CanCall_10
        {
            get { return Data.Currency.NowAmount >= Data.Call_10.GetDiscountCost(); }
        }

        protected void SetFreeState(int times, long nextTime)
        {
            freeTimes = times;
            nextFreeTime = nextTime;
            // Each server update of the free state refreshes the notify mark from CanFreeCall.
            NotifyMark.ChangeNotify(CanFreeCall);
        }

        /// <summary>
        /// 查询免费状态：Msg = [今日已用免费次数, 下次免费时间戳]
        /// </summary>
        public void GetFreeState(Action<bool> onDone)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Altar",
                A = "GetFreeState",
                P = new JArray { Data.ID },
                OnDone = onDone,
                NotShowWaiting = true,
                CallBack = pack =>
                {
                    if (pack.Success)
                        SetFreeState(pack.Msg[0].AsInt(), pack.Msg[1].AsLong());
                },
            });
        }

        /// <summary>
        /// 免费召唤：Msg = [[[道具ID, 数量]], 背包变化, 今日已用免费次数, 下次免费时间戳]
        /// </summary>
        public void FreeCall(Action<bool, RewardItemInfo> onDone = null)
        {
            // Checked locally first, so a free call that is not available never sends a request.
            if (!CanFreeCall)
            {
                if (onDone != null)
                    onDone(false, null);
                return;
            }
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Altar",
                A = "FreeCall",
                P = new JArray { Data.ID },
                CallBack = pack =>
                {
                    RewardItemInfo item = null;
                    if (pack.Success)
                    {
                        List<RewardItemInfo> items = ReadRewards(pack.Msg[0].AsArray());
                        // Bag changes are applied with the parsed rewards before the free state is
                        // stored and the event is sent.
                        Client.Bag.ApplyItemAmount(pack.Msg[1].AsArray(), items);
                        SetFreeState(pack.Msg[2].AsInt(), pack.Msg[3].AsLong());
                        // A free call is handed back as one item: the first reward, or null if the
                        // list is empty.
                        item = items.Count > 0 ? items[0] : null;
                        Client.EventMgr.SendEvent(EventEnum.Altar_FreeCall, Data.ID, 1);
                    }
                    if (onDone != null)
                        onDone(pack.Success, item);
                },
            });
        }

        /// <summary>
        /// 召唤一次：Msg = [剩余货币, [[道具ID, 数量]], 背包变化]
        /// </summary>
        public void Call_1(Action<bool, RewardItemInfo> onDone = null)
        {
            if (!CanCall_1)
            {
                if (onDone != null)
                    onDone(false, null);
                return;
            }
            Call("Call_1", EventEnum.Altar_Call_1, 1, (ret, items) =>
            {
                if (onDone != null)
                    onDone(ret, ret && items.Count > 0 ? items[0] : null);
            });
        }

        /// <summary>
        /// 召唤十次：Msg = [剩余货币, [[道具ID, 数量], ...], 背包变化]
        /// </summary>
        public void Call_10(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            if (!CanCall_10)
            {
                if (onDone != null)
                    onDone(false, null);
                return;
            }
            // count goes with the event: 10 here, and 1 for a single call.
            Call("Call_10", EventEnum.Altar_Call_10, 10, onDone);
        }

        protected void Call(string action, EventEnum eventType, int count, Action<bool, List<RewardItemInfo>> onDone)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Altar",
                A = action,
                P = new JArray { Data.ID },
                CallBack = pack =>
                {
                    List<RewardItemInfo> items = null;
                    if (pack.Success)
                    {
                        // The currency is set from the server's remaining amount rather than
                        // subtracted locally.
                        Data.Currency.SetAmount(pack.Msg[0].AsInt());
                        items = ReadRewards(pack.Msg[1].AsArray());
                        Client.Bag.ApplyItemAmount(pack.Msg[2].AsArray(), items);
                        Client.EventMgr.SendEvent(eventType, Data.ID, count);
                    }
                    // onDone gets null items on failure.
                    if (onDone != null)
                        onDone(pack.Success, items);
                },
            });
        }

        protected static List<RewardItemInfo> ReadRewards(JArray arr)
        {
            List<RewardItemInfo> items = new List<RewardItemInfo>();
            foreach (JToken token in arr)
            {
                // Each reward token is an [item ID, amount] pair.
                items.Add(new RewardItemInfo(token[0].AsInt(), token[1].AsInt()));
            }
            return items;
        }

        /// <summary>
        /// 可召唤出的物品，按道具类型分组
        /// </summary>
        public List<List<ItemData>> GetDisplayItemList()
        {
            List<List<ItemData>> groups = new List<List<ItemData>>();
            // Walks every altar item of the module, keeping only this altar's entries that have a
            // known item.
            foreach (AltarItemData altarItem in Client.Altar.GetAltarItemEnumrator())
            {
                if (altarItem.AltarID != Data.ID || altarItem.Item == null)
                    continue;
                // Groups are keyed by the ItemType of their first item and keep first-seen order.
                // Items of types A, B, A give two groups, A items then the B item, and a repeated
                // item is added only once.
                List<ItemData> group = groups.Find(g => g[0].ItemType == altarItem.Item.ItemType);
                if (group == null)
                {
                    group = new List<ItemData>();
                    groups.Add(group);
                }
                if (!group.Contains(altarItem.Item))
                    group.Add(altarItem.Item);
            }
            return groups;
        }
    }
}
