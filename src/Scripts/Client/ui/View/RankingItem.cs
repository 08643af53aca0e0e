/*
 * Renders one arena ranking row from an ArenaEnemy passed in by the list: the player icon, and
 * either a top-rank sprite with a halo or a numeric rank label. A click fetches that player's team
 * before it opens the team info dialog. OnSetItemData redraws through SetItemData, directly for
 * new data and through RefreshData when the same data comes back.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class RankingItem : BaseListItem
    {
        public CommonPlayerIcon playerIcon;//玩家头像
        public UISprite[] labTopThree;//排行前三
        public UILabel[] labRanking;//排名
        public GameObject goHalo;//光圈

        /// <summary>
        /// The ArenaEnemy shown by this row; OnClick reads it and writes its Team.
        /// </summary>
        private GameClient.ArenaEnemy data;

        #region 设置数据

        /// <summary>
        /// 设置数据
        /// </summary>
        public override void OnSetItemData(int index, object obj)
        {           

            base.OnSetItemData(index, obj);
            // obj must be an ArenaEnemy or null, or the cast throws; both branches end in
            // SetItemData.
            if (this.data != (GameClient.ArenaEnemy)obj)
            {
                this.data = (ArenaEnemy)obj;
                SetItemData();
            }
            else
                RefreshData();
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

        #endregion
        #region 按钮事件

        /// <summary>
        /// 点击此item
        /// </summary>
        void OnClick()
        {
            GameClient.Client.Arena.GetPlayerDetail(data, (ret, info) =>
            {
                if (ret)
                {
                    // Only on success is the fetched team stored on this row's enemy and handed to
                    // the dialog through UIInfo.ShowTeamInfo; a failed request does nothing.
                    data.Team = info;
                    UIInfo.ShowTeamInfo = data;
                    DialogRootController.instance.ShowDialog(DialogType.TeamInfo, false);
                }

            });
        }
        #endregion
        #region 设置数据
        /// <summary>
        /// 设置数据
        /// </summary>
        void SetItemData()
        {
            playerIcon.SetData(data);

            // Ranks up to the number of top sprites use those sprites. For example, with 3 sprites
            // rank 2 shows labTopThree[1] and the halo, while rank 5 hides them and writes "5"
            // into every rank label.
            if (data.Ranking <= labTopThree.Length)
            {
                if (goHalo.activeSelf == false)
                    goHalo.SetActive(true);

                // Only the first rank label is hidden here, and no rank label text is written in
                // this branch.
                labRanking[0].alpha = 0;
                for (int i = 0; i < labTopThree.Length; i++)
                {
                    if (i + 1 == data.Ranking)
                        labTopThree[i].alpha = 1;
                    else
                        labTopThree[i].alpha = 0;
                }
            }
            else
            {
                if (goHalo.activeSelf)
                    goHalo.SetActive(false);

                labRanking[0].alpha = 1;
                for (int i = 0; i < labTopThree.Length; i++)
                    labTopThree[i].alpha = 0;
                for (int i = 0; i < labRanking.Length; i++)
                    labRanking[i].text = data.Ranking.ToString();
            }
        }

        #endregion
    }

}
