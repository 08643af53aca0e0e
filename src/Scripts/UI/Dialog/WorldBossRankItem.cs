/*
 * Renders one row of the world boss ranking: the player's avatar, the rank and the total damage.
 * The rank appears either as a top-rank sprite with a halo or as numeric labels. The list calls
 * OnSetItemData to bind a row, and clicking the row stores its player and opens the player info
 * dialog.
 */
using Game;
using UnityEngine;
using GameClient;

namespace UI
{
    public class WorldBossRankItem : BaseListItem
    {
        /// <summary>
        /// 头像
        /// </summary>
        public CommonPlayerIcon icon;
        public UISprite[] labTopThree;

        public UILabel[] labRanking;

        /// <summary>
        /// 伤害
        /// </summary>
        public UILabel lblDamage;
        public GameObject goHalo;


        /// <summary>
        /// 排行榜信息
        /// </summary>
        GameClient.BossLeaderPlayer info;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // Both branches end in SetItemData. A different object is stored first, while the same
            // object goes through RefreshData, which also runs the base refresh.
            if ((GameClient.BossLeaderPlayer)obj != info)
            {
                info = (GameClient.BossLeaderPlayer)obj;
                SetItemData();
            }
            else
            {
                RefreshData();
            }
        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        public override void RefreshData()
        {
            base.RefreshData();
            SetItemData();
        }

        private void SetItemData()
        {
            icon.SetData(info);
            // Ranks 1 to labTopThree.Length show the halo and the one sprite whose position
            // matches the rank, and hide the number through labRanking[0]. With 3 sprites, rank 2
            // shows sprite index 1. Rank 5 instead writes 5 on every labRanking label. A rank of 0
            // or below also takes this first branch, with no sprite visible.
            if (info.Ranking <= labTopThree.Length)
            {
                goHalo.SetActive(true);
                labRanking[0].alpha = 0;
                for (int i = 0; i < labTopThree.Length; i++)
                {
                    labTopThree[i].alpha = (i + 1 == info.Ranking) ? 1 : 0;
                }
            }
            else
            {
                goHalo.SetActive(false);
                labRanking[0].alpha = 1;
                for (int i = 0; i < labTopThree.Length; i++)
                {
                    labTopThree[i].alpha = 0;
                }
                for (int i = 0; i < labRanking.Length; i++)
                {
                    labRanking[i].text = info.Ranking.ToString();
                }

            }
            lblDamage.text = info.TotalDamage.ToString();
        }

        void OnClick()
        {
            // Hands this row's player to the dialog through the shared UIInfo field before opening
            // it.
            UIInfo.ShowChatPlayerInfo = info;
            DialogRootController.instance.ShowDialog(DialogType.ChatPlayerInfo, false);
        }
    }
}
