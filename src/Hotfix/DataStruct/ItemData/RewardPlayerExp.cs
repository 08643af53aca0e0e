/*
 * Reward item whose Sync sets player level from elements 2 and 1 and stamina from elements 3 and
 * 4, so it needs five elements.
 */
using XPlugin.Security;
using XPlugin.Data.Json;
using System.Collections.Generic;


namespace GameClient
{
    public class RewardPlayerExp : ItemData
    {
        public RewardPlayerExp(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {
        }

        public override void Sync(JArray arr, List<RewardItemInfo> items)
        {
            Client.Me.Level.SetValue(arr[2].AsInt(), arr[1].AsInt());
            Client.Me.Stamina.SetValue(arr[3].AsInt(), arr[4].AsLong());
        }
    }
}
