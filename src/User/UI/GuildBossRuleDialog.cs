/*
 * Fills the reward rows of the guild boss rule dialog from the boss data in the static
 * GuildBossBoard.BossInfo, so that panel must have set it first.
 */
using UnityEngine;
using GameClient;
using System.Collections.Generic;

namespace UI
{
    public class GuildBossRuleDialog : MonoBehaviour {
        public UIProgressBar bar;
        public UITable table;
        public ArenaRewardItem[] tipReward;

        void OnEnable()
        {
            bar.value = 0;
            SetData();
            table.repositionNow = true;
        }

        void SetData()
        {
            //绑定
            List<ItemInfo> rTemp = new List<ItemInfo>();
            //固定的排名奖励
            for (int i = 0; i < tipReward.Length; i++)
            {
                rTemp.Clear();
                // Row i of tipReward takes RewardList[i], so RewardList needs at least as many
                // entries as there are rows.
                foreach (var item in GuildBossBoard.BossInfo.Data.RewardList[i].Rewards)
                {
                    rTemp.Add(item);
                }
                tipReward[i].SetItemData(rTemp);
            }
        }
    }
}
