/*
 * Reward item whose Sync passes element 1 of the server array to the player's gem SetAmount.
 */
using XPlugin.Security;
using XPlugin.Data.Json;
using System.Collections.Generic;


namespace GameClient
{
    public class RewardGem : ItemData
    {
        public RewardGem(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {
        }

        public override void Sync(JArray arr, List<RewardItemInfo> items)
        {
            Client.Me.Gem.SetAmount(arr[1].AsInt());
        }
    }
}
