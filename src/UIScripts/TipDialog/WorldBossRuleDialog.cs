/*
 * Rules dialog that, on every enable, resets its progress bar, fills each reward slot by position
 * from the boss data's reward list and repositions its table.
 */
using GameClient;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class WorldBossRuleDialog : MonoBehaviour
    {
        public UIProgressBar bar;
        public UITable table;

        public ArenaRewardItem[] tipReward;

        void OnEnable()
        {
            bar.value = 0;
            SetData();
            table.repositionNow = true;
        }

        private void SetData()
        {
            List<ItemInfo> sInfos = new List<ItemInfo>();
            for (int i = 0; i < tipReward.Length; i++)
            {
                sInfos.Clear();
                // Slot i reads RewardList[i], so RewardList needs at least tipReward.Length
                // entries. The same sInfos list is cleared and refilled for each slot.
                foreach (var iInfo in UIInfo.ShowWorldBossInfo.Data.RewardList[i].Rewards)
                {
                    sInfos.Add(iInfo);
                }
                tipReward[i].SetItemData(sInfos);
            }
        }
    }
}
