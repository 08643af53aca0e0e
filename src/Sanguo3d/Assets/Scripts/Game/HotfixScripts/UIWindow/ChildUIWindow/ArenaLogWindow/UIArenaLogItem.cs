/*
 * Scroll-list row for one arena battle log entry. OnSetItemData rebinds only when it receives a
 * different log object and otherwise refreshes the current one. Both paths end in SetItemData,
 * which picks the win or defeat sprites and fills in the ranking change, the enemy and the elapsed
 * time.
 */
using UnityEngine;

namespace UI
{
    public class ArenaLogItem : BaseListItem
    {
        public CommonPlayerIcon icon;
        public UISprite sprWinIcon;
        public UISprite sprWinArrow;
        public UILabel labChangeRanking;        // 排名变化
        public UILabel labName;
        public UILabel labPastTime;             // 过去时间
        private GameClient.ArenaBattleLog data;
        /// <summary>
        /// In both arrays index 0 is used for a win and index 1 for a loss.
        /// </summary>
        private string[] strWinIcon = { "Icon_UI_Win", "Icon_UI_Defeat" };
        private string[] strWinArrow = { "Icon_UI_GreenUp", "Icon_UI_RedDown" };
        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // Compares references, so the same log object passed again only refreshes the row.
            if (data != (GameClient.ArenaBattleLog)obj)
            {
                data = (GameClient.ArenaBattleLog)obj;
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

        void SetItemData()
        {
            if (data.Win)
            {
                sprWinIcon.spriteName = strWinIcon[0];
                sprWinArrow.spriteName = strWinArrow[0];
            }
            else
            {
                sprWinIcon.spriteName = strWinIcon[1];
                sprWinArrow.spriteName = strWinArrow[1];
            }

            // A zero change hides the label and arrow with alpha rather than deactivating them.
            if (data.RankingChange == 0)
            {
                labChangeRanking.alpha = 0f;
                sprWinArrow.alpha = 0f;
            }
            else
            {
                // The direction comes from the arrow sprite, so only the magnitude is shown: -4
                // displays "4".
                labChangeRanking.text = Mathf.Abs(data.RankingChange).ToString();
                labChangeRanking.alpha = 1f;
                sprWinArrow.alpha = 1f;
            }
            icon.SetData(data.Enemy);
            labName.text = data.Enemy.Nickname;
            // "前" is appended after the formatted elapsed time.
            labPastTime.text = CommonUtil.GetSingleTime(data.TimeBefore) + "前";
        }
    }
}
