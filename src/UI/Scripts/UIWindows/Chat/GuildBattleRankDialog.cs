/*
 * Shows the player's own icon, guild battle rank and ranked list for the current guild chapter,
 * queried again each time the dialog is enabled.
 */
using UnityEngine;
using GameClient;
using System.Collections.Generic;
namespace UI
{
    public class GuildBattleRankDialog : MonoBehaviour
    {
        public AdvenceListContent scrollContent;
        public UILabel labRankingText;
        public CommonPlayerIcon icon;

        void OnEnable()
        {
            SetRankingData();
        }
        public void SetRankingData()
        {
            icon.SetData(Client.Me);
            Client.Campaign.CurrentGuildChapter.QueryGuildBattleRank((ret, rank, list) =>
            {
                if (ret)
                {
                    // A rank of zero or less shows the unranked text. When the query fails, the
                    // label and the list keep what they showed before.
                    if (rank <= 0)
                    {
                        labRankingText.text = "未排名";
                    }
                    else
                    {
                        labRankingText.text = rank.ToString();
                    }
                    List<object> ld = new List<object>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        ld.Add(list[i]);
                    }
                    scrollContent.setData(ld);
                }
            });
        }
    }
}
