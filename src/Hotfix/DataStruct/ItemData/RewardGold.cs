/*
 * Reward item whose Sync passes element 1 of the server array to the player's gold SetAmount.
 */
using XPlugin.Security;
using XPlugin.Data.Json;
using System.Collections.Generic;


namespace GameClient
{
    public class RewardGold : ItemData
    {
        public RewardGold(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {
        }

        public override void Sync(JArray arr, List<RewardItemInfo> items)
        {
            Client.Me.Gold.SetAmount(arr[1].AsInt());
        }
    }
}
