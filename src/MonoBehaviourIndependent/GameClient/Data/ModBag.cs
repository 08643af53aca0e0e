/*
 * Keeps the player's item counts by item ID, loaded from the login "Bag" object and updated from
 * server replies. InitInfo fills the counts, and AcquireItemInfo and AddItem create or change
 * single entries. ApplyItemAmount does not write counts here: it hands each server array to that
 * item's ItemData.Sync. Every listing goes through GetEnumerator, which hides entries whose amount
 * is zero or less. Item definitions come from Client.Item, so an ID missing there is logged and
 * skipped.
 */
using System.Collections.Generic;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 背包模块：玩家拥有的道具数量，登陆数据 "Bag": {道具ID: 数量}
    /// </summary>
    public class ModBag : ClientModule
    {
        /// <summary>
        /// Sorted by ID, so every listing comes out in ascending item ID order.
        /// </summary>
        protected SortedDictionary<int, BagItemInfo> items = new SortedDictionary<int, BagItemInfo>();

        /// <summary>
        /// 背包中的道具，没有时为null
        /// </summary>
        public BagItemInfo this[int id]
        {
            get
            {
                BagItemInfo info;
                // TryGetValue leaves info null when the ID is absent, which is what callers test
                // for.
                items.TryGetValue(id, out info);
                return info;
            }
        }

        /// <summary>
        /// 取得道具，背包中没有时加入数量为0的道具
        /// </summary>
        public BagItemInfo AcquireItemInfo(int id)
        {
            BagItemInfo info = this[id];
            if (info == null)
            {
                info = new BagItemInfo(Client.Item[id]);
                // Entries added here start at zero and stay out of the listings until their amount
                // goes above zero.
                items.Add(id, info);
            }
            return info;
        }

        public void AddItem(int id, int amount)
        {
            // The amount is applied as a change through ChangeAmount, and an unknown ID gets an
            // entry first.
            AcquireItemInfo(id).ChangeAmount(amount);
        }

        /// <summary>
        /// 应用服务器返回的道具数量：[[道具ID, 数量, ...], ...]（或单个 [道具ID, 数量, ...]），
        /// 由道具类型同步（奖励英雄、经验等），rewards为本次获得的奖励
        /// </summary>
        public void ApplyItemAmount(JArray arr, List<RewardItemInfo> rewards = null)
        {
            if (arr == null || arr.Count == 0)
                return;
            // A number in first place means a single entry such as [1001, 5]. Otherwise each
            // element is an entry, so [[1001, 5], [1002, 3]] gives two SyncItem calls.
            if (arr[0].IsNumber)
            {
                SyncItem(arr, rewards);
                return;
            }
            foreach (JToken item in arr)
            {
                SyncItem(item.AsArray(), rewards);
            }
        }

        protected void SyncItem(JArray arr, List<RewardItemInfo> rewards)
        {
            // arr[0] is the item ID; the item's own Sync reads the remaining elements.
            ItemData data = Client.Item[arr[0].AsInt()];
            if (data == null)
            {
                UnityEngine.Debug.LogError("ModBag::ApplyItemAmount item " + arr[0].AsInt() + " not exist!");
                return;
            }
            // A throwaway list is passed when the caller gave none, so Sync always receives a
            // list.
            data.Sync(arr, rewards ?? new List<RewardItemInfo>());
        }

        public IEnumerable<BagItemInfo> GetEnumerator()
        {
            foreach (var info in items.Values)
            {
                if (info.Amount > 0)
                    yield return info;
            }
        }

        /// <summary>
        /// 背包界面显示的道具
        /// </summary>
        public List<BagItemInfo> GetItems(ItemClass itemClass)
        {
            var list = new List<BagItemInfo>();
            foreach (var info in GetEnumerator())
            {
                // ItemClass.All matches any class, but the InBag flag is still required.
                if (info.Data.InBag && (itemClass == ItemClass.All || info.Data.ItemClass == itemClass))
                    list.Add(info);
            }
            return list;
        }

        public List<BagItemInfo> GetItems(ItemType type)
        {
            var list = new List<BagItemInfo>();
            foreach (var info in GetEnumerator())
            {
                // Unlike the class overload, this does not check InBag.
                if (info.Data.ItemType == type)
                    list.Add(info);
            }
            return list;
        }

        public bool HasVisableItem
        {
            get { return GetItems(ItemClass.All).Count > 0; }
        }

        /// <summary>
        /// 可赠送给好友的道具
        /// </summary>
        public List<BagItemInfo> GetCanGiveItems()
        {
            var list = new List<BagItemInfo>();
            foreach (var info in GetEnumerator())
            {
                if (info.Data.CanGive)
                    list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 代金券是否足够支付price
        /// </summary>
        public bool CheckCashTicket(int price)
        {
            ItemData cashTicket = Client.Item.FindItemByType(ItemType.CashTicket);
            // Reads NowAmount of the first cash-ticket item definition, not a bag entry, and a
            // price of 0 or less never passes. Example: a price of 50 with 30 held gives false.
            return cashTicket != null && price > 0 && cashTicket.NowAmount >= price;
        }

        public override void InitInfo(JObject json)
        {
            foreach (JToken item in json["Bag"].OptObject())
            {
                // JSON keys are strings; int.Parse throws FormatException on a non-numeric key.
                int id = int.Parse(item.Name);
                if (Client.Item[id] == null)
                {
                    UnityEngine.Debug.LogError("ModBag::InitInfo item " + id + " not exist!");
                    continue;
                }
                // Assignment overwrites, and IDs absent from the new data keep their old entry
                // unless ResetInfo cleared the bag first.
                items[id] = new BagItemInfo(Client.Item[id], item.AsInt());
            }
        }

        public override void ResetInfo()
        {
            items.Clear();
        }
    }
}
