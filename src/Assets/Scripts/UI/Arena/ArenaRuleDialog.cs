/*
 * Each time the dialog is enabled, it resets the progress bar, builds the ranking tip and reward
 * rows from Client.Arena, and then asks the table to lay out its children again, since the hidden
 * or shown sections change its content.
 */
using Game;
using GameClient;
using UnityEngine;

namespace UI
{
    public class ArenaRuleDialog : MonoBehaviour
    {
        public UIProgressBar bar;
        public UITable table;
        public UILabel labTip;
        public UILabel labRanking;
        public GameObject goBestRanking;
        public ArenaRewardItem nowReward;
        public ArenaRewardItem[] tipReward;

        void OnEnable()
        {
            bar.value = 0;
            SetData();
            table.repositionNow = true;
        }

        private void SetData()
        {
            // A historic ranking of 0 hides the tip, best-ranking and current-reward sections; the
            // reward rows below are filled either way.
            if (Client.Arena.HistroyRanking == 0)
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
                ArenaReward _nowReward = Client.Arena.GetNowArenaReward();
                ArenaReward _upReward = Client.Arena.GetHigherArenaReward();

                labTip.text = "你的竞技场排名是" + Client.Arena.Ranking + "名，保持当前的排名（第";

                // If there is no higher tier, or it sits directly above, a single rank is shown;
                // otherwise the range starts one below the higher tier, so with a higher tier of
                // 10 and a current tier of 20 the text reads ranks 11 to 20.
                if (_upReward == null || _upReward.Ranking == _nowReward.Ranking - 1)
                {
                    labTip.text += _nowReward.Ranking ;
                }
                else
                {
                    labTip.text += (_upReward.Ranking + 1) + "至第" + _nowReward.Ranking ;
                }

                labTip.text += "名），可领奖励为：";


                labRanking.text = Client.Arena.HistroyRanking.ToString();
                nowReward.SetItemData(_nowReward.Items);
               
            }

            // Rows are paired with RewardList by index, so RewardList needs at least as many
            // entries as there are rows.
            for (int i = 0; i < tipReward.Length; i++)
            {
                tipReward[i].SetItemData(Client.Arena.RewardList[ i].Items);
            }


        }
    }
}
