/*
 * Ranking row in the board's guild list, showing name, score and rank. Only GuildAcrossLeaderInfo
 * objects are drawn; other types are ignored, and null is logged as an error. OnClick does
 * nothing.
 */
using GameClient;

namespace UI
{
    public class GuildAcrossGuildInfoItem : BaseListItem
    {
        public UILabel txtGuildName;
        public UILabel txtScore;
        public UILabel[] labRanking;

        public UISprite[] imgRankIconList;

        private GuildAcrossLeaderInfo info;
        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            if (obj != null)
            {
                if (obj is GuildAcrossLeaderInfo)
                {
                    info = obj as GuildAcrossLeaderInfo;
                    txtGuildName.text = info.Name;
                    txtScore.text = "积分:" + info.Score;

                    // Shows only the icon whose position matches the rank: Ranking 2 gives index 1
                    // alpha 1 and every other icon 0. Ranks of 3 or less, including 0 or below,
                    // hide all number labels; from rank 4 up, every label shows the number.
                    for(int i = 0;i < imgRankIconList.Length;i++)
                    {
                        imgRankIconList[i].alpha = i + 1 == info.Ranking ? 1 : 0;
                    }
                    if (info.Ranking <= 3)
                    {
                        for(int i=0;i<labRanking.Length;i++)
                        {
                            if (labRanking[i].gameObject.activeSelf) labRanking[i].gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < labRanking.Length; i++)
                        {
                            if (!labRanking[i].gameObject.activeSelf) labRanking[i].gameObject.SetActive(true);
                            labRanking[i].text = info.Ranking.ToString();
                        }
                    }
                }
            }
            else
            {
                UnityEngine.Debug.LogError("GuildAcross Info Item is Null!");
            }
        }

        public void OnClick()
        {
        }
    }
}
