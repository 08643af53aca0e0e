/*
 * Shows one reward inside a gift package and a tooltip while it is held down. SetData stores the
 * ItemData and fills the icon, frame, name and amount. OnPress, on press, writes the item and an
 * anchor transform into UIInfo static fields and opens the ItemInfoTip dialog; on release it
 * closes a dialog.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class GiftItem : MonoBehaviour
    {
        #region GiftItem Members

        public UISprite goodAvatar;
        public UISprite goodFrame;
        public UILabel goodName;
        public UILabel goodAmount;
        public Transform showPos;

        ItemData goodInfo;

        public void SetData(ItemData info, int amount)
        {
            // Stored before the null check, so null clears goodInfo but leaves the old visuals on
            // screen.
            goodInfo = info;
            if (goodInfo == null)
            {
                return;
            }

            goodAvatar.atlas = UIData.GetUIAtlas(goodInfo.Icon.Content.AtlasName);
            goodAvatar.spriteName = goodInfo.Icon.Content.SpriteName;
            // Icons flagged IsClip are drawn as Filled sprites; the rest are drawn as Simple.
            goodAvatar.type = goodInfo.Icon.IsClip ? UIBasicSprite.Type.Filled : UIBasicSprite.Type.Simple;

            goodFrame.atlas = UIData.GetUIAtlas(goodInfo.Icon.Frame.AtlasName);
            goodFrame.spriteName = goodInfo.Icon.Frame.SpriteName;

            goodName.text = goodInfo.Name;

            // Card-type rewards show no count; any other item shows "x" plus the amount, for
            // example "x5".
            if (goodInfo.ItemType == ItemType.RewardExtremeCard ||
                goodInfo.ItemType == ItemType.RewardStaminaCard ||
                goodInfo.ItemType == ItemType.RewardMonthCard)
            {
                goodAmount.text = string.Empty;
            }
            else
            {
                goodAmount.text = "x" + amount;
            }
        }

        void OnPress(bool isPressed)
        {
            if (isPressed)
            {
                // Set before ShowDialog so the fields hold this item and anchor when ItemInfoTip
                // opens.
                UIInfo.ShowTipItemData = goodInfo;
                UIInfo.ShowTipInfoPos = showPos;
                DialogRootController.instance.ShowDialog(DialogType.ItemInfoTip);
            }
            else
            {
                // Releasing the press calls CloseDialog on the root controller.
                DialogRootController.instance.CloseDialog();
            }
        }

        #endregion GiftItem Members
    }
}
