/*
 * Shows one item of a donation option, its icon and amount. It keeps the item's data so that
 * pressing the slot opens an item tip placed at this object, and releasing closes it.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class GuildDonateItem : MonoBehaviour
    {
        /// <summary>
        /// 物品图标sprite
        /// </summary>
        public UISprite Icon;
        /// <summary>
        /// 物品数量Label
        /// </summary>
        public UILabel Num;

        private ItemData data;

        public void UpdateInfo(ItemInfo info)
        {
            ItemIcon icon = info.GetIcon();
			data = info.Data;
			Icon.atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
			Icon.spriteName = icon.Content.SpriteName;
            Num.text = info.Amount.ToString();
        }

		private void OnPress(bool isPressed)
		{
			if (isPressed)
			{
				// The tip dialog reads the item and its position from shared UIInfo fields, so
				// both are set before ShowDialog.
				UIInfo.ShowTipItemData = this.data;
				UIInfo.ShowTipInfoPos = this.transform;
				DialogRootController.instance.ShowDialog(DialogType.ItemInfoTip, false);
			}
			else
			{
                DialogRootController.instance.CloseDialog();
			}

		}
    }
}
