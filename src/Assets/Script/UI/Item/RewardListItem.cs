/*
 * A list cell for one reward. OnSetItemData stores the ItemInfo, and RefreshData draws its icon
 * and amount, with a rating sprite and frame only for artifact rewards. Pressing opens the item
 * tip dialog at tipPos, and releasing closes it.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class RewardListItem : BaseListItem
    {
        public CommonItemIcon item;
        public UISprite sprRating;
        public Transform tipPos;

        private ItemInfo info;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            info = (ItemInfo)obj;
            RefreshData();
        }

        public override void RefreshData()
        {
            base.RefreshData();
            if(info is BossRewardItem)
            {
                // Boss rewards take their amount from the shared world boss info rather than from
                // a fixed Amount.
                item.SetItemIconData(info.Data, ((BossRewardItem)info).GetAmount(UIInfo.ShowWorldBossInfo));
            }
            else
            {
                // Amount is cast to int, which drops any fraction.
                item.SetItemIconData(info.Data, (int)info.Amount);
            }
            if (info.Data is RewardArtifact)
            {
                RewardArtifact artifact = info.Data as RewardArtifact;
                sprRating.atlas = UIData.GetUIAtlas(artifact.Artifact.Rating.Icon.AtlasName);
                sprRating.spriteName = artifact.Artifact.Rating.Icon.SpriteName;
                item.sprFrame.atlas = UIData.GetUIAtlas(artifact.Artifact.Rating.Frame.AtlasName);
                item.sprFrame.spriteName = artifact.Artifact.Rating.Frame.SpriteName;
            }
            // Hides the rating sprite for non-artifacts, so a reused cell does not keep an earlier
            // artifact's rating.
            sprRating.gameObject.SetActive(info.Data is RewardArtifact);
        }

        void OnPress(bool isButtonDown)
        {
            if (isButtonDown)
            {
                // The tip's anchor and item go into shared UIInfo fields before the tip dialog is
                // shown.
                UIInfo.ShowTipInfoPos = tipPos;
                UIInfo.ShowTipItemData = info.Data;
                DialogRootController.instance.ShowDialog(DialogType.ItemInfoTip);
            }
            else
            {
                DialogRootController.instance.CloseDialog();
            }
        }
    }
}
