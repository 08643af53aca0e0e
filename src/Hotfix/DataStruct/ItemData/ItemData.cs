/*
 * Gift box item whose use sends a UseGiftBox request. On success it builds the rewards from the
 * reply, applies bag changes, updates its own count and raises Item_GiftBox_Use.
 */
using XPlugin.Security;
using XPlugin.Data.Json;
using System;
using System.Collections.Generic;


namespace GameClient
{
    public class GiftBox : ItemData
    {
        public GiftBox(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {
        }

        /// <summary>
        /// amount and args are not used; the request carries only the ID.
        /// </summary>
        public override void OnUse(int amount, object[] args = null, Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Bag",
                A = "UseGiftBox",
                P = new JArray(ID),
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        //reward items
                        List<RewardItemInfo> rewardItemInfos = new List<RewardItemInfo>();
                        // Msg[0] is a list of [item ID, amount] pairs; a null list leaves the
                        // rewards empty.
                        JArray itemArr = pack.Msg[0].GetArray();
                        if (itemArr != null)
                        {
                            foreach (JToken itemObj in itemArr)
                            {
                                RewardItemInfo rewardItemInfo = new RewardItemInfo(itemObj[0].AsInt(), itemObj[1].AsInt());
                                rewardItemInfos.Add(rewardItemInfo);
                            }
                        }
                        // Msg[1] goes to the bag with the reward list, and Msg[2] is this box's
                        // remaining count.
                        Client.Bag.ApplyItemAmount(pack.Msg[1].AsArray(), rewardItemInfos);
                        this.SetAmount(pack.Msg[2].AsInt());

                        // The event reports a count of 1.
                        Client.EventMgr.SendEvent(EventEnum.Item_GiftBox_Use, new object[] { ID, 1, rewardItemInfos });
                    }
                }
            }, false);
        }
    }
}
