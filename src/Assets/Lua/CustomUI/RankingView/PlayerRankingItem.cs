/*
 * One ranking-list row for an IPlayerLeader: the base class draws the player and rank index, and
 * this class adds the score text.
 */
using UnityEngine;
using GameClient;
using UI;

namespace UI
{
    public class PlayerRankingItem : BaseRankingItem
    {
        public UILabel labScore;

        private IPlayerLeader data;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // A changed data object is stored and drawn; the same object again is redrawn through
            // RefreshData.
            if (data != (IPlayerLeader)obj)
            {
                data = (IPlayerLeader)obj;
                SetItemData();
            }
            else
                RefreshData();
        }

        public override void RefreshData()
        {
            base.RefreshData();
            SetItemData();
        }

        private void SetItemData()
        {
            base.SetItemData(data.Player, data.RankingIndex);
            labScore.text = data.RankingText;
        }
    }
}
