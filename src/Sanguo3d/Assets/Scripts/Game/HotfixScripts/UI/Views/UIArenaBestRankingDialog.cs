/*
 * Fills the best-ranking dialog each time it is enabled, from the arena settlement info and the
 * current history ranking held by the client.
 */
using UnityEngine;
using GameClient;
using UI;


namespace UI
{
    public class ArenaBestRankingDialog : MonoBehaviour
    {
        public UILabel labHistoryRanking;
        public UILabel labNowRanking;
        public UILabel labAddRanking;
        public UILabel labReward;
        void OnEnable()
        {
            SetData();
        }
        void SetData()
        {
            ArenaInfo settlementInfo = GameClient.Client.Arena.ArenaInfo;
            // An old ranking of zero or less means none was recorded, so "无" is shown.
            labHistoryRanking.text = settlementInfo.OldHistroyRanking <= 0 ? "无" : settlementInfo.OldHistroyRanking.ToString();
            labNowRanking.text = GameClient.Client.Arena.HistroyRanking.ToString();
            // A smaller number is a better rank, so the gain is old minus new: old 120 and new 85
            // shows 35. The label is hidden just below when there was no earlier ranking.
            labAddRanking.text = (settlementInfo.OldHistroyRanking - GameClient.Client.Arena.HistroyRanking).ToString();
            labAddRanking.gameObject.SetActive(settlementInfo.OldHistroyRanking > 0);
            labReward.text = settlementInfo.GemGet.ToString();
        }

    }
}
