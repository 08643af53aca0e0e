/*
 * Shows one battle log row: how long ago the battle started, the ranking with its number colored
 * by rankColor, and the score.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class MeleePVPLogItem : BaseListItem
    {
        public UILabel labStartTime;
        public UILabel labRank;
        public UILabel labScore;

        public Color32 rankColor = Color.green;

        private MeleeBattleLog data;

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);

            if (data != (MeleeBattleLog)obj)
            {
                data = (MeleeBattleLog)obj;
                SetItemData();
            }
            else
            {
                RefreshData();
            }
        }

        public override void RefreshData()
        {
            base.RefreshData();

            SetItemData();
        }

        private void SetItemData()
        {
            // GetTimeSpan gives the elapsed time, which GetSingleTime renders before the suffix is
            // appended.
            labStartTime.text = CommonUtil.GetSingleTime(data.Time.GetTimeSpan()) + "前";

            // Ranking 0 marks a player who left mid-battle, so fixed text replaces the number.
            if (data.Ranking == 0)
            {
                labRank.text = "无 (中途退出)";
            }
            else
            {
                labRank.text = "第 " + UIData.ColorText(data.Ranking.ToString(), rankColor) + " 名";
            }
            
            labScore.text = data.Score.ToString();
        }
    }
}
