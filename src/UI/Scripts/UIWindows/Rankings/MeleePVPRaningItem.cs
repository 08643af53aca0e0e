/*
 * Row for the melee leaderboard: it casts each entry to MeleeLeaderPlayer and reuses
 * BaseRankingItem's icon, rank and click handling, adding only a score label.
 */
using UnityEngine;
using GameClient;
namespace UI
{
    public class MeleePVPRaningItem : BaseRankingItem
    {
        public UILabel labScore;

        MeleeLeaderPlayer data;
        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index,obj);
            if (data != (MeleeLeaderPlayer)obj)
            {
                data = (MeleeLeaderPlayer)obj;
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
            // data is passed as the base PlayerInfo argument, so the base also keeps it for the
            // click dialog. The score is written after that call.
            base.SetItemData(data, data.Ranking);

            labScore.text = "积分：" + data.Score.ToString();
        }

    }
}
