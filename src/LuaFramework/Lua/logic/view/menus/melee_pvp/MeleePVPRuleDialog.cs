/*
 * Builds the melee rules dialog on each enable: it resets the progress bar, fills the ranking text
 * and rewards, then asks the table to reposition. With TodayRanking at 0, the tip, the
 * best-ranking object and the current reward are hidden. The tipReward slots are filled from
 * RewardList by matching index in every case.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class MeleePVPRuleDialog : MonoBehaviour
    {
        public UIProgressBar bar;
        public UITable table;

        public UILabel labTip;
        public UILabel labRanking;
        public UnityEngine.GameObject goBestRanking;
        public ArenaRewardItem nowReward;
        public ArenaRewardItem[] tipReward;

        void OnEnable()
        {
            bar.value = 0;
            SetData();
            this.table.repositionNow = true;
        }

        void SetData()
        {
            if (Client.Melee.TodayRanking == 0)
            {
                labTip.gameObject.SetActive(false);
                goBestRanking.SetActive(false);
                nowReward.gameObject.SetActive(false);
            }
            else
            {
                labTip.gameObject.SetActive(true);
                goBestRanking.SetActive(true);
                nowReward.gameObject.SetActive(true);

                MeleeReward nowR = Client.Melee.GetNowMeleeReward();
                MeleeReward higherR = Client.Melee.GetHigherMeleeReward();
                labTip.text = "你的实时角斗场排名是" + Client.Melee.TodayRanking + "名，保持当前的排名（第";

                // A single rank is shown when there is no higher tier or that tier ends directly
                // above the current one; otherwise a range is shown. For example, a higher tier at
                // rank 10 and a current tier at 20 give "11至第20".
                if (higherR == null || higherR.Ranking == nowR.Ranking - 1)
                {
                    labTip.text += nowR.Ranking.ToString();
                }
                else
                {
                    labTip.text += (higherR.Ranking + 1).ToString() + "至第" + nowR.Ranking.ToString();
                }
                labTip.text += "名），可领奖励为：";

                labRanking.text = Client.Melee.TodayHighScore.ToString();
                nowReward.SetItemData(nowR.Items);
            }

            for (int i = 0; i < tipReward.Length; i++)
            {
                tipReward[i].SetItemData(Client.Melee.RewardList[i].Items);
            }
        }
    }
}
