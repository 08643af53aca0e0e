/*
 * Fills the glory leaderboard and the player's own rank line. Each time the dialog is enabled, it
 * clears the labels, requests the leaderboard, and then fills the rank text and the scroll list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /* CS.UI.GloryRankingDialog */
    public class GloryRankingDialog : MonoBehaviour
    {

        public static GloryRankingDialog instance; //静态实例（这名字真可怕~~~~~）
        public AdvenceListContent scrollContent;//排行榜滚动区
        public GameObject goNoRank;
        public UILabel labRankingText;
        public UILabel labRanking;
        public CommonPlayerIcon icon;                    //排行榜玩家头像
        public Color32 noRankColor = Color.red;
        
        private void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            // The no-rank placeholder stays visible unless the fetch succeeds and hides it.
            goNoRank.SetActive(true);
            SetRankingData();
        }

        //排行
        public void SetRankingData()
        {
            icon.SetData(GameClient.Client.Me);
            labRanking.text = string.Empty;
            labRankingText.text = string.Empty;
            GameClient.Client.Glory.GetLeaderBoard((ret, list) =>
            {
                // The list is cleared on every reply, so a failed fetch leaves it empty rather
                // than stale.
                scrollContent.ClearData();
                if (GameClient.Client.Glory.GetFunc().Unlocked)
                {
                    // A Ranking of 0 or less shows the colored "none" text and leaves the number
                    // label empty. Otherwise the colored part is empty and the number goes into
                    // labRankingText.
                    labRanking.text = "我的排名："+ UIData.ColorText(GameClient.Client.Glory.Ranking <= 0 ? "暂无" : string.Empty, noRankColor);
                    labRankingText.text = GameClient.Client.Glory.Ranking <= 0 ? string.Empty : GameClient.Client.Glory.Ranking.ToString();
                }
                else
                {
                    // When the feature is locked, only this text is shown and the number label
                    // stays empty.
                    labRanking.text = "荣耀战场未开启";
                }
                // The list result is used only on success, whatever the lock state.
                if (ret)
                {
                    List<object> tempList = new List<object>();
                    for (int i=0;i<list.Count;i++)
                    {
                        tempList.Add(list[i]);
                    }
                    scrollContent.setData(tempList);
                    goNoRank.SetActive(false);
                }
            });
        }
    }
}
