/*
 * Describes one score-threshold chest of the event and claims it. Its server state arrives through
 * LimitHeroInfo.GetPackageRewardState. GetReward sends a claim only while that state is Completed
 * and an event is loaded. On success it marks the chest Rewarded locally and adds its configured
 * items to the bag.
 */
using System.Collections.Generic;
using GameClient;
using System;
using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    public class LimitHrRewardItem
    {
        [NonSerialized]
        public int ID;
        [NonSerialized]
        public int Score;
        [NonSerialized]
        public string SpriteNormal;
        [NonSerialized]
        public string SpriteOpen;
        [NonSerialized]
        public List<ItemInfo> RewardItems;
        [NonSerialized]
        public RewardState State;

        public LimitHrRewardItem(int id, int score, int spriteID, List<ItemInfo> items, int state)
        {
            RewardItems = new List<ItemInfo>();
            ID = id;
            Score = score;
            // Both sprite names share spriteID, so closed and open chests come in matching pairs.
            SpriteNormal = "Icon_UI_Chest_Normal_" + spriteID;
            SpriteOpen = "Icon_UI_Chest_Open_" + spriteID;
            RewardItems = items;
            State = (RewardState)state;
        }

        public virtual void GetReward(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            // A failed check calls onDone(false, null) at once without sending anything.
            if (!CanGetReward || Client.LimitHero.limitHeroInfo == null)
            {
                if (onDone != null)
                    onDone(false, null);
                return;
            }

            WsClient.Ins.AddPack(new PackItem
            {
                M = "Mall",
                A = "GetLimitHeroReward",
                P = new JArray { Client.LimitHero.limitHeroInfo.ID, ID },
                CallBack = pack =>
                {
                    List<RewardItemInfo> rewardItems = null;
                    if (pack.Success)
                    {
                        rewardItems = new List<RewardItemInfo>();
                        // The returned list comes from this chest's own RewardItems, not from the
                        // reply; the reply's Msg[0] only feeds Client.Bag.ApplyItemAmount.
                        foreach (var item in RewardItems)
                        {
                            rewardItems.Add(new RewardItemInfo(item));
                        }
                        // Set locally so CanGetReward turns false at once, blocking a second claim
                        // until the next state refresh.
                        State = RewardState.Rewarded;
                        Client.Bag.ApplyItemAmount(pack.Msg[0].AsArray(), rewardItems);
                    }

                    if (onDone != null)
                    {
                        onDone(pack.Success, rewardItems);
                    }
                }
            });
        }

        public bool CanGetReward { get { return State == RewardState.Completed; } }
    }
}
