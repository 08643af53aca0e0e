/*
 * Reward item whose Sync sets the player's stamina from elements 1 and 2 of the server array.
 */
using XPlugin.Security;
using XPlugin.Data.Json;
using System.Collections.Generic;


namespace GameClient
{
    public class RewardStamina : ItemData
    {
        public RewardStamina(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {
        }

        public override void Sync(JArray arr, List<RewardItemInfo> items)
        {
            Client.Me.Stamina.SetValue(arr[1].AsInt(), arr[2].AsLong());
        }
    }
}
