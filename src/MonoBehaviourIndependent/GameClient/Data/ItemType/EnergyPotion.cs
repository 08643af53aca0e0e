/*
 * A potion item whose use is decided by the server. OnUse queues a UseEnergyPotion request
 * carrying only the item ID. On success, the reply's first value becomes the player's energy and
 * its second the potion count.
 */
using System;
using Mono.Data.Sqlite;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 体力药水
    /// </summary>
    public class EnergyPotion : ItemData
    {
        public EnergyPotion(SqliteDataReader reader) : base(reader)
        {
        }
        
        public override void OnUse(int amount, object[] args = null, Action<bool> onDone = null)
        {
            var packItem = new PackItem()
            {
                M = "Bag",
                A = "UseEnergyPotion",
                P = new JArray() { ID },
                OnDone = onDone,
                CallBack = (pack =>
                {
                    if (pack.Success)
                    {
                        Client.Me.Energy.SetAmount(pack.Msg[0].AsInt());
                        SetAmount(pack.Msg[1].AsInt());
                        
                        // The use event always reports a count of 1, whatever amount was passed.
                        Client.EventMgr.SendEvent(EventEnum.Item_EnergyPotion_Use, ID, 1);
                    }
                })
            };
                    
            WsClient.Ins.AddPack(packItem);
        }
    }
}
