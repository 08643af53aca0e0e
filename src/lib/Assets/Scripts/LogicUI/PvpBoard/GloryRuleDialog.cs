/*
 * Shows the glory rules panel. If the player has a score and a rank, it shows the reward for their
 * current grade, and it always fills the fixed row of tier rewards.
 */
using UnityEngine;

namespace UI
{
    /* CS.UI.GloryRuleDialog */
    public class GloryRuleDialog : MonoBehaviour
    {
        public UIProgressBar bar;
        public UITable table;
        public UILabel labTip;
        public ArenaRewardItem nowReward;
        public ArenaRewardItem[] tipReward;

        private void OnEnable()
        {
            bar.value = 0;
            SetData();
            // Repositioning after SetData lets the table lay out again around the tip and reward
            // objects that were just toggled.
            table.repositionNow = true;
        }

        private void SetData()
        {
            // Either a zero history score or a zero rank hides the current-reward section.
            if (GameClient.Client.Glory.HistroyScore == 0 || GameClient.Client.Glory.Ranking.Value == 0)
            {
                labTip.gameObject.SetActive(false);
                nowReward.gameObject.SetActive(false);
            }
            else
            {
                labTip.gameObject.SetActive(true);
                nowReward.gameObject.SetActive(true);
                GameClient.GloryReward reward=GameClient.Client.Glory.GetNowGloryReward();
                labTip.text = "你的荣耀战场段位是"+ GameClient.Client.Glory.GradeName+",保持当前段位,";
                labTip.text += "在赛季结束时可领取奖励为：";
                nowReward.SetItemData(reward.Items);
            }
            // Each tipReward slot is paired by index with RewardList, so RewardList needs at least
            // tipReward.Length entries.
            for( int i=0;i< tipReward.Length;i++)
            {
                tipReward[i].SetItemData(GameClient.Client.Glory.RewardList[i].Items);
            }
        }
    }
}
