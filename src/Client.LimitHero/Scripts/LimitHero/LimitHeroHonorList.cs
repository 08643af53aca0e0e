/*
 * Fills rows of two NGUI lists from string arrays. LimitHrRankItem shows a {rank, name, score}
 * row, using a medal sprite instead of the number for places 1 to 3. LimitHrRankTipItem shows a
 * {tip, reward} pair. Both call the base OnSetItemData first and then alternate the row background
 * by itemIndex.
 */
using UnityEngine;

namespace UI
{
    public class LimitHrRankItem : BaseListItem
    {
        public UILabel Rank;
        public UILabel Name;
        public UILabel Score;
        public UISprite bgImg;
        public UISprite sprFlag;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // obj must be a string[] with at least three entries, as in LimitHeroInfo.ScoreRank;
            // any other type throws on this cast.
            SetItemData((string[])obj);
        }

        private void SetItemData(string[] strInfo)
        {
            SetRank(strInfo[0]);
            this.Name.text = strInfo[1];
            this.Score.text = strInfo[2];

            // Even rows hide the background (alpha 0) and odd rows show it, giving stripes: index
            // 0 clear, 1 shaded, 2 clear.
            if(this.itemIndex % 2 == 0)
            {
                this.bgImg.alpha = 0;
            }
            else
            {
                this.bgImg.alpha = 1;
            }
        }

        private void SetRank(string strRank)
        {
            // An empty rank leaves the label and flag as they were.
            if(string.IsNullOrEmpty(strRank))
                return;

            int rank = int.Parse(strRank);
            // Each branch sets both the label and the flag, so the row is right whichever branch
            // last ran on it. The activeSelf checks call SetActive only when the state changes.
            if(rank < 4)
            {
                switch (rank)
                {
                    case 1:
                        this.sprFlag.spriteName = "Text_1st";
                        break;
                    case 2:
                        this.sprFlag.spriteName = "Text_2nd";
                        break;
                    case 3:
                        this.sprFlag.spriteName = "Text_3rd";
                        break;
                }

                if(this.Rank.gameObject.activeSelf)
                {
                    this.Rank.gameObject.SetActive(false);
                }

                if(!this.sprFlag.gameObject.activeSelf)
                {
                    this.sprFlag.gameObject.SetActive(true);
                }
            }
            else
            {
                this.Rank.text = strRank;

                if(!this.Rank.gameObject.activeSelf)
                {
                    this.Rank.gameObject.SetActive(true);
                }

                if(this.sprFlag.gameObject.activeSelf)
                {
                    this.sprFlag.gameObject.SetActive(false);
                }
            }

        }
    }

    public class LimitHrRankTipItem : BaseListItem
    {
        public UILabel tip;
        public UILabel reward;
        public UISprite bgImg;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // Expects a string[] with at least two entries.
            SetItemData((string[])obj);
        }

        private void SetItemData(string[] strInfo)
        {
            this.tip.text = strInfo[0];
            this.reward.text = strInfo[1];
            if(this.itemIndex % 2 == 0)
            {
                this.bgImg.alpha = 0;
            }
            else
            {
                this.bgImg.alpha = 1;
            }
        }
    }
}
