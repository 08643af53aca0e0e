/*
 * Builds one reward tier for a stage and ranking from a SQLite row, with up to three item slots.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class GuildAcrossFightReward
    {
        public GuildAcrossFightRewardStage Stage;
        public int Ranking;
        public List<ItemInfo> Items;

        public GuildAcrossFightReward(SqliteDataReader reader)
        {
            Items = new List<ItemInfo>();

            Stage = (GuildAcrossFightRewardStage)reader.GetValue("Stage");
            Ranking = (int)reader.GetValue("Ranking");

            // Each slot is optional. A null ID skips that slot and its amount column is never
            // read, so Items ends up holding zero to three entries in slot order.
            int? db_id = reader.GetNullable<int>("Reward1_ID");
            if (db_id != null) Items.Add(new ItemInfo(db_id.Value, (int)reader.GetValue("Reward1_Amount")));
            db_id = reader.GetNullable<int>("Reward2_ID");
            if (db_id != null) Items.Add(new ItemInfo(db_id.Value, (int)reader.GetValue("Reward2_Amount")));
            db_id = reader.GetNullable<int>("Reward3_ID");
            if (db_id != null) Items.Add(new ItemInfo(db_id.Value, (int)reader.GetValue("Reward3_Amount")));
        }
    }
}
