/*
 * Reward item whose Sync sets the player's stamina card deadline from element 2 of the server
 * array.
 */
using XPlugin.Security;
using XPlugin.Data.Json;
using System.Collections.Generic;


namespace GameClient
{
    public class RewardStaminaCard : ItemData
    {
        public RewardStaminaCard(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {
        }

        public override void Sync(JArray arr, List<RewardItemInfo> items)
        {
            Client.Me.StaminaCard.SetDeadLine(arr[2].AsLong());
        }
    }
}
