/*
 * Reward item whose Sync sets the player's VIP level from elements 2 and 1, the same as the VIP
 * exp reward.
 */
using XPlugin.Security;
using XPlugin.Data.Json;
using System.Collections.Generic;


namespace GameClient
{
    public class RewardVIPLevel : ItemData
    {
        public RewardVIPLevel(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {
        }

        public override void Sync(JArray arr, List<RewardItemInfo> items)
        {
            Client.Me.VIPLevel.SetValue(arr[2].AsInt(), arr[1].AsInt());
        }
    }
}
