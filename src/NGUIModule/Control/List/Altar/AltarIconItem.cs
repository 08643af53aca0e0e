/*
 * Grid cell for one reward item. It shows the item icon, a centred row of stars for hero rewards
 * and the artifact's rating frame for artifact rewards, and opens an item tip on click.
 * OnSetItemData hides the cell for null entries, which serve as padding, and shows it again
 * otherwise. It calls SetData only for an ItemData that differs from the one already shown.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class AltarIconItem : BaseListItem
    {
        public CommonItemIcon itemIcon;
        public UISprite[] sprStars;
        public GameObject starPos;
        public ItemData itemData;
        

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            if (obj == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                }
                // Skips rebuilding when the same data is set again, for example on a list refresh.
                if (obj is ItemData && itemData != (ItemData)obj)
                {
                    SetData((ItemData)obj);
                }
            }

        }

        public void SetData(ItemData _data)
        {
            itemData = _data;
            itemIcon.SetItemIconData(itemData,null);
            if (_data is RewardHero)
            {
                starPos.SetActive(true);
                HeroData hd = (_data as RewardHero).Hero;
                // The star count is the hero's initial rank.
                SetStars(hd.InitRank);
            }
            else
            {
                starPos.SetActive(false);
            }

            if (_data is RewardArtifact)
            {
                RewardArtifact ra = _data as RewardArtifact;
                // Overrides the frame that SetItemIconData set with the artifact's rating frame.
                itemIcon.sprFrame.atlas = UIData.GetUIAtlas(ra.Artifact.Rating.Frame.AtlasName);
                itemIcon.sprFrame.spriteName = ra.Artifact.Rating.Frame.SpriteName;
            }
        }

        public void SetStars(int _rank)
        {
            // A rank larger than the star array returns early and leaves the stars as they were.
            if (_rank>sprStars.Length)
            {
                return;
            }
            for (int i = 0; i < sprStars.Length; i++)
            {
                if (i < _rank)
                {
                    sprStars[i].gameObject.SetActive(true);
                    // Centres the active stars around x = 0, spaced by sprite width minus 2. With
                    // rank 3 and width 30: i=0 gives (0-1)*28 = -28, i=1 gives 0, i=2 gives 28.
                    sprStars[i].transform.localPosition = new Vector3((i - ((float)_rank - 1) / 2) * (sprStars[i].width - 2), sprStars[i].transform.localPosition.y, sprStars[i].transform.localPosition.z);
                }
                else
                {
                    sprStars[i].gameObject.SetActive(false);
                }

            }
        }

        void OnClick()
        {
            // The tip position is cleared and the item is stored before ShowDialog, so the tip
            // dialog reads this item.
            UIInfo.ShowTipInfoPos = null;
            UIInfo.ShowTipItemData = itemData;
            DialogRootController.instance.ShowDialog(DialogType.ItemInfoTip);
        }
    }
}
