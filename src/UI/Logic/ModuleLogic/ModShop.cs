/*
 * Client module that keeps shop definitions and shop items in ID-keyed dictionaries, filled from
 * the Shop and ShopItem tables by InitData and emptied by ResetData. Lookups by ID return null for
 * unknown IDs. GetShop returns the first shop of a given type. Unlock state comes from
 * Client.FuncMgr under the key "Shop." plus the type name.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Collections.Generic;
using XPlugin.Data.SQLite;
using UnityEngine;
using Mono.Data.Sqlite;

namespace GameClient
{
    public class ModShop : ClientModule
	{
        protected Dictionary<int, ShopInfo> shopList = new Dictionary<int, ShopInfo>();
        protected Dictionary<int, ShopItemData> shopItemList = new Dictionary<int, ShopItemData>();

        public SystemFunc GetFunc(ShopType type)
        {
            return Client.FuncMgr.GetFunc("Shop." + type);
        }

        public int ShopCount
        {
            get 
            {
                return shopList.Count;
            }
        }

        public ShopInfo this[int shopID]
        {
            get
            {
                ShopInfo shop = null;
                shopList.TryGetValue(shopID, out shop);
                return shop;
            }
        }

        public ShopInfo GetShop(ShopType shoptype)
        {
            foreach (var el in shopList.Values)
            {
                if (el.Data.ShopType == shoptype)
                    return el;
            }
            return null;
        }

        public List<ShopInfo> GetAllShops(bool unlockedOnly = true)
        {
            // Shops whose function is locked are removed from the returned copy; the stored
            // dictionary is untouched.
            var all = new List<ShopInfo>(shopList.Values);
            if (unlockedOnly)
                all.RemoveAll(el => !el.GetFunc().Unlocked);
            return all;
        }

        /// <summary>
        /// Only unlocked shops request their last refresh time; onDone is registered as a WsClient
        /// batch callback after those requests are issued.
        /// </summary>
        public void CheckAllShopsAutoRefresh(Action<bool> onDone = null)
        {
            foreach (var el in shopList.Values)
            {
                if (el.GetFunc().Unlocked)
                    el.GetLastRefreshTime();
            }
            WsClient.Ins.AddBatchCallback(onDone);
        }

        public ShopItemData GetShopItem(int shopItemID)
        {
            ShopItemData shopitem = null;
            shopItemList.TryGetValue(shopItemID, out shopitem);
            return shopitem;
        }

        public override void InitData(DbAccess db)
        {
            SqliteDataReader reader = db.ReadFullTable("Shop");
            while (reader.Read())
            {
                ShopData data = new ShopData(reader);
                ShopInfo info = new ShopInfo(data);
                // Dictionary.Add throws on a duplicate key, so IDs within each table must be
                // unique.
                shopList.Add(data.ID, info);
            }

            reader = db.ReadFullTable("ShopItem");
            while (reader.Read())
            {
                ShopItemData data = new ShopItemData(reader);
                shopItemList.Add(data.ID, data);
            }
            // The normal shop's notify mark is chained under the toolbar mark, which requires the
            // Shop table to have been loaded above first.
            var shop = GetShop(ShopType.Normal);
            if (shop != null)
            {
                shop.NotifyMark.SetParentNotify(Client.System.NotifyMarkToolBar);
            }
        }

        public override void ResetData()
        {
            shopList.Clear();
            shopItemList.Clear();
        }
	}
}
