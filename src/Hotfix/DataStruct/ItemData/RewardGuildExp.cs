/*
 * Reward item whose Sync updates the guild level from elements 2 and 1, but only when the player
 * has a guild and element 1 is not null.
 */
using XPlugin.Security;
using XPlugin.Data.Json;
using System.Collections.Generic;


namespace GameClient
{
    public class RewardGuildExp : ItemData
    {
        public RewardGuildExp(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {
        }

        public override void Sync(JArray arr, List<RewardItemInfo> items)
        {
            if (Client.Me.Guild != null && !arr[1].IsNull)
            {
                Client.Me.Guild.Level.SetValue(arr[2].AsInt(), arr[1].AsInt());
            }
        }
    }
}
