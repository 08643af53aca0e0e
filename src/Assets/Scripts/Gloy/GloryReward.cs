/*
 * Holds one ranking reward row read from SQLite: the ranking and the items listed in up to six
 * numbered ID and amount column pairs.
 */
using Mono.Data.Sqlite;
using System.Collections.Generic;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class GloryReward
    {
        public int Ranking;

        public List<ItemInfo> Items;

        public GloryReward(SqliteDataReader reader)
        {
            Items = new List<ItemInfo>();
            Ranking = reader.GetValue<int>("Ranking");

            for (int i = 1; i <= 6; i++)
            {
                // A null ID skips that slot, and its amount is not read.
                var item = reader.GetNullable<int>("Item" + i + "_ID");
                if (item != null)
                    Items.Add(new ItemInfo(item.Value, reader.GetValue<int>("Item" + i + "_Amount")));
            }

        }
    }
}
