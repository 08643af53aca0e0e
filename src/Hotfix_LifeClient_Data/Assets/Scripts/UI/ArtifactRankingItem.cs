/*
 * Renders one row of the artifact battle-power leaderboard: the player icon, the artifact icon and
 * the rank. Ranks that fit labTopThree get a halo and their own sprite, and other ranks get a
 * number. Clicking the row opens that player's info dialog.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class ArtifactRankingItem : BaseListItem
    {
        public CommonPlayerIcon playerIcon;
        public CommonArtifactIcon ArtifactIcon;
        public UISprite[] labTopThree;
        public UILabel[] labRanking;
        public GameObject goHalo;
        private ArtifactBattlePowerLeaderInfo data;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // A different entry object, compared by reference, is stored and drawn; the same
            // object goes through RefreshData, which redraws it too, so both paths rebuild the
            // row.
            if (this.data != (ArtifactBattlePowerLeaderInfo) obj)
            {
                this.data = (ArtifactBattlePowerLeaderInfo) obj;
                this.SetItemData();
            }
            else
            {
                this.RefreshData();
            }
        }

        public override void RefreshData()
        {
            base.RefreshData();
            this.SetItemData();
        }

        private void SetItemData()
        {
            this.playerIcon.SetData(this.data);
            this.ArtifactIcon.SetData(this.data.Artifact);
            // Ranks from 1 up to labTopThree.Length use the sprite path. A rank of 0 or below also
            // passes this test, and then every sprite stays hidden.
            if (this.data.Ranking <= this.labTopThree.Length)
            {
                if (!this.goHalo.activeSelf)
                {
                    this.goHalo.SetActive(true);
                }
                this.labRanking[0].alpha = 0f;
                for (int i = 0; i < this.labTopThree.Length; i++)
                {
                    // Only the sprite at index Ranking-1 is shown. Example: rank 2 shows
                    // labTopThree[1] and hides the others.
                    this.labTopThree[i].alpha = (i + 1) != this.data.Ranking ? 0f : 1f;
                }
            }
            else
            {
                if (this.goHalo.activeSelf)
                {
                    this.goHalo.SetActive(false);
                }
                // labRanking[0] is hidden on the sprite path and shown again here. Every label in
                // labRanking gets the same rank text.
                this.labRanking[0].alpha = 1f;
                for (int i = 0; i < this.labTopThree.Length; i++)
                {
                    this.labTopThree[i].alpha = 0f;
                }
                for (int i = 0; i < this.labRanking.Length; i++)
                {
                    this.labRanking[i].text = this.data.Ranking.ToString();
                }
            }
        }

        private void OnClick()
        {
            UIInfo.ShowChatPlayerInfoDialog(this.data);
        }
    }
}
