/*
 * Reward box item: its use sends UseRewardBox with the ID and the amount to open. On success it
 * applies the reply to the bag and shows the GetItem dialog, titled with the box name and listing
 * the rewards. It then sets the remaining count from Msg[2].
 */
using XPlugin.Security;
using XPlugin.Data.Json;
using System;
using System.Collections.Generic;
using UI;


namespace GameClient
{
    public class RewardBox : ItemData
    {
        public RewardBox(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {
        }

        public override void OnUse(int amount, object[] args = null, Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Bag",
                A = "UseRewardBox",
                P = new JArray(ID, amount),
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        List<ItemInfo> rewardList = new List<ItemInfo>();
                        // Msg[0] holds [item ID, amount] pairs; a null list gives no rewards.
                        JArray itemArr = pack.Msg[0].GetArray();
                        if (itemArr != null)
                        {
                            foreach (JToken itemObj in itemArr)
                            {
                                RewardItemInfo rewardItemInfo = new RewardItemInfo(itemObj[0].AsInt(), itemObj[1].AsInt());
                                rewardList.Add(rewardItemInfo);
                            }
                        }
                        List<RewardItemInfo> rewardItemInfoList = new List<RewardItemInfo>();
                        foreach (ItemInfo each in rewardList)
                        {
                            // Each entry is copied into a new RewardItemInfo, and this copied list
                            // is what the bag and dialog receive.
                            rewardItemInfoList.Add(new RewardItemInfo(each));
                        }
                        Client.Bag.ApplyItemAmount(pack.Msg[1].AsArray(), rewardItemInfoList);

                        // The static UIInfo fields are filled before ShowDialog, so they hold this
                        // box's title and rewards when the dialog opens.
                        UIInfo.GetItemDialogTitle = Name;
                        UIInfo.ShowRewardItemInfoList = rewardItemInfoList;
                        DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
                        this.SetAmount(pack.Msg[2].AsInt());
                    }
                }
            }, false);
        }
    }
}
