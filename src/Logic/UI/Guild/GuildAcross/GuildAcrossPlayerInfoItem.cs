/*
 * Draws one player row of the ranking list, showing nickname, ranking text and rank. It also opens
 * the player detail dialog on click.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class GuildAcrossPlayerInfoItem : BaseListItem
    {
        public UILabel txtNickName;
        public UILabel txtWinCount;
        public UILabel[] labRanking;
        public UISprite[] imgRankIconList;

        private GuildAcrossPlayerInfo info;
        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);

            // A null item logs an error and keeps the previously bound info, so a later click
            // opens the previous player.
            if (obj == null)
            {
                Debug.LogError("GuildAcross Player Info Item is Null!");

                return;
            }

            if (obj is GuildAcrossPlayerInfo)
            {
                info = obj as GuildAcrossPlayerInfo;
                txtNickName.text = info.Player.Nickname;
                txtWinCount.text = info.RankingText;
                for (int i = 0; i < imgRankIconList.Length; i++)
                {
                    // Only the icon at index Ranking-1 is visible. For example, Ranking 2 shows
                    // imgRankIconList[1]. A rank above the array length or below 1 shows no icon.
                    imgRankIconList[i].alpha = (i + 1 == info.Ranking) ? 1 : 0;
                }
                // Ranks 3 and below rely on the icons, so the number labels are hidden. For rank
                // 7, every label is shown with the text "7".
                if (info.Ranking <= 3)
                {
                    for (int i = 0; i < labRanking.Length; i++)
                    {
                        if (labRanking[i].gameObject.activeSelf)
                            labRanking[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    for (int i = 0; i < labRanking.Length; i++)
                    {
                        if (!labRanking[i].gameObject.activeSelf)
                            labRanking[i].gameObject.SetActive(true);
                        labRanking[i].text = info.Ranking.ToString();
                    }
                }
            }
        }

        public void OnClick() 
        {
            // The info is stored before the dialog opens, because GuildAcrossPlayerInfoDialog
            // reads it in OnEnable.
            UIInfo.GuildAcrossPlayerInfo = info;

            DialogRootController.instance.ShowDialog(DialogType.GuildAcrossPlayerInfo,false);
        }
    }
}
