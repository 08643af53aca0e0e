/*
 * Tracks one chest slot's data, index and state, and claims its reward from the server. GetReward
 * sends to the GloryCross module when the cross function is unlocked and to Glory otherwise. On
 * success it marks the chest rewarded, sets a daily flag, builds the reward list, applies bag
 * amounts and then calls back.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;

namespace GameClient
{
    public class GloryChestInfo
    {
        public GloryChestData Data;
        public int Index;
        public GloryChestState State;

        /// <summary>
        /// With no arguments the chest starts at index -1 and Locked.
        /// </summary>
        public GloryChestInfo(GloryChestData data, int index = -1, GloryChestState state = GloryChestState.Locked)
        {
            Data = data;
            Index = index;
            State = state;
        }

        public void GetReward(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = Client.Glory.GetCrossFunc().Unlocked ? "GloryCross" : "Glory",
                A = "GetReward",
                P = new JArray { Client.Glory.season, Index - 1 },
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        State = GloryChestState.Rewarded;
                        // Sets a per-index daily flag; for example, Index 2 sets "GloryChest_2".
                        Client.System.DailyValue["GloryChest_" + Index] = true;

                        List<RewardItemInfo> list = new List<RewardItemInfo>();
                        JArray rewardArr = pack.Msg[0].GetArray();
                        if (rewardArr != null)
                        {
                            foreach (var jToken in rewardArr)
                            {
                                RewardItemInfo rewardInfo = new RewardItemInfo(jToken[0].AsInt(), jToken[1].AsInt());
                                list.Add(rewardInfo);
                            }
                        }

                        Client.Bag.ApplyItemAmount(pack.Msg[1].AsArray(), list);

                        // onDone is called only on success, so a failed request never calls it.
                        if (onDone != null)
                            onDone(pack.Success, list);
                    }
                }
            }, false);
        }
    }
}
