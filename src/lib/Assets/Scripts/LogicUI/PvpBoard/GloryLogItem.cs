/*
 * One row of the battle-log list. It shows the win or loss icons, the score change, the opponent's
 * icon and name, and how long ago the battle was.
 */
using UnityEngine;

namespace UI
{
    /* CS.UI.GloryLogItem */
    public class GloryLogItem : BaseListItem
    {
        public CommonPlayerIcon icon;
        public UISprite sprWinIcon;
        public UISprite sprWinArrow;
        public UILabel labChangeRanking;
        public UILabel labName;
        public UILabel labPastTime;

        private GameClient.GloryBattleLog data;
        /// <summary>
        /// Index 0 of each array is the win sprite and index 1 the loss sprite.
        /// </summary>
        private string[] strWinIcon= { "Icon_UI_Win", "Icon_UI_Defeat" };
        private string[] strWinArrow = { "Icon_UI_GreenUp", "Icon_UI_RedDown" };

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // This compares references. A new log object redraws the row, and the same object goes
            // through RefreshData, which also ends in SetItemData.
            if (data != (GameClient.GloryBattleLog)obj)
            {
                data = (GameClient.GloryBattleLog)obj;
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

            // A zero change hides both the number and the arrow, so a draw-like result shows no
            // direction.
            if (data.ScoreChange == 0)
            {
                labChangeRanking.alpha = 0;
                sprWinArrow.alpha = 0;
            }
            else
            {
                // Only the size is printed. For example, -12 shows as "12", and the sign is shown
                // by the arrow chosen from Win above.
                labChangeRanking.text = Mathf.Abs(data.ScoreChange).ToString();
                labChangeRanking.alpha = 1;
                sprWinArrow.alpha = 1;
            }
            icon.SetData(data.Enemey);
            labName.text = data.Enemey.Nickname;
            // The relative time gets the "ago" suffix appended.
            labPastTime.text = CommonUtil.GetSingleTime(data.TimeBefore) + "前";
        }
    }
}
