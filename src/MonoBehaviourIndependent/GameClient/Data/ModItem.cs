/*
 * Loads item configuration from three tables and serves lookups by ID, type and class. InitData
 * reads ItemRating, then Item, then ItemFusion. Fusion rows are attached only to items already
 * loaded, so Item must be read before ItemFusion. CreateItem turns each Item row into the ItemData
 * subclass whose name matches its ItemType.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 道具模块：道具配置（Item表，按道具类型创建同名的ItemData子类）、品质（ItemRating表）、合成（ItemFusion表）
    /// </summary>
    public class ModItem : ClientModule
    {
        /// <summary>
        /// Keyed by the rating value read from each row, not by row order.
        /// </summary>
        public Dictionary<int, ItemRatingData> Ratings = new Dictionary<int, ItemRatingData>();

        protected Dictionary<int, ItemData> items = new Dictionary<int, ItemData>();

        /// <summary>
        /// 道具配置，不存在时为null
        /// </summary>
        public ItemData this[int id]
        {
            get
            {
                ItemData data;
                items.TryGetValue(id, out data);
                return data;
            }
        }

        public ItemData FindItemByType(ItemType type)
        {
            // Dictionary order is not defined, so when several items share a type, which one is
            // returned is not fixed.
            foreach (var item in items.Values)
            {
                if (item.ItemType == type)
                    return item;
            }
            return null;
        }

        public List<ItemData> GetItems(ItemType type)
        {
            var list = new List<ItemData>();
            foreach (var item in items.Values)
            {
                if (item.ItemType == type)
                    list.Add(item);
            }
            return list;
        }

        public List<ItemData> GetItems(ItemClass itemClass)
        {
            var list = new List<ItemData>();
            foreach (var item in items.Values)
            {
                // ItemClass.All returns every item.
                if (itemClass == ItemClass.All || item.ItemClass == itemClass)
                    list.Add(item);
            }
            return list;
        }

        public IEnumerable<ItemData> GetEnumerator()
        {
            // Returns the live value collection, not a copy.
            return items.Values;
        }

        /// <summary>
        /// 按道具类型创建道具：有与类型同名的ItemData子类时用子类
        /// </summary>
        public static ItemData CreateItem(ItemType type, SqliteDataReader reader)
        {
            // The enum name forms the type name: ItemType.CashTicket looks for
            // GameClient.CashTicket in the assembly that holds ItemData. A value with no enum name
            // gives a numeric name that matches no type.
            Type itemType = typeof(ItemData).Assembly.GetType("GameClient." + type);
            if (itemType != null && itemType.IsSubclassOf(typeof(ItemData)))
                return (ItemData)Activator.CreateInstance(itemType, reader);
            return new ItemData(reader);
        }

        public override void InitData(DbAccess db)
        {
            var reader = db.ReadFullTable("ItemRating");
            while (reader.Read())
            {
                var rating = new ItemRatingData(reader);
                Ratings[rating.Rating] = rating;
            }

            reader = db.ReadFullTable("Item");
            while (reader.Read())
            {
                var item = CreateItem((ItemType)reader.GetValue<int>("ItemType"), reader);
                items[item.ID] = item;
            }

            reader = db.ReadFullTable("ItemFusion");
            while (reader.Read())
            {
                var item = this[reader.GetValue<int>("ID")];
                // Fusion rows whose ID has no item are skipped.
                if (item != null)
                    item.InitFusionData(reader);
            }
        }

        public override void ResetData()
        {
            Ratings.Clear();
            items.Clear();
        }
    }
}
