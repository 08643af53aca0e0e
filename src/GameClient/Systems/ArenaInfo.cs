/*
 * Builds one arena reward tier from a SQLite row. It stores the Ranking column, then adds Gem,
 * Gold and ArenaCoin items with their amounts. After those come up to two optional items, so Items
 * holds three to five entries.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class ArenaReward
    {
        public int Ranking;

        public List<ItemInfo> Items = new List<ItemInfo>();

        public ArenaReward(SqliteDataReader reader)
        {
            Ranking = (int)reader.GetValue("Ranking");
            Items.Add(new ItemInfo(Client.Item.FindItemByType(ItemType.Gem), 
                (int)reader.GetValue("Gem")));
            Items.Add(new ItemInfo(Client.Item.FindItemByType(ItemType.Gold),
                (int)reader.GetValue("Gold")));
            Items.Add(new ItemInfo(Client.Item.FindItemByType(ItemType.ArenaCoin), 
                (int)reader.GetValue("ArenaCoin")));

            // Each optional item is added only when its ID column is not null. Its amount column
            // is read only in that case.
            var itemid = reader.GetNullable<int>("Item1_ID");
            if (itemid != null)
            {
                Items.Add(new ItemInfo(itemid.Value, (int)reader.GetValue("Item1_Amount")));
            }
            itemid = reader.GetNullable<int>("Item2_ID");
            if (itemid != null)
            {
                Items.Add(new ItemInfo(itemid.Value, (int)reader.GetValue("Item2_Amount")));
            }
        }
    }
}
