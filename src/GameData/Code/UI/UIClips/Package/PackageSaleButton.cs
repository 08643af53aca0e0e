/*
 * Sell button gated by whether the normal shop is unlocked. The lock state is read in OnEnable to
 * enable or disable the CommonButton, and read again on every click.
 */
using GameClient;
using UnityEngine;

namespace UI
{
	public class PackageSaleButton : MonoBehaviour
	{
		private void OnEnable()
		{
			// Unlocking the shop while this button is visible does not enable it until the next
			// OnEnable.
			if (this.button != null)
			{
				if (Client.Shop.GetFunc(ShopType.Normal).Unlocked)
				{
					this.button.enabled = true;
				}
				else
				{
					this.button.enabled = false;
				}
			}
		}

		private void OnClick()
		{
			// The click checks, in order, that an item is selected, that the shop is unlocked
			// (else it shows the shop's Description), and that the item can be sold; only then
			// does it open SellItem.
			if (UIInfo.ShowItemInfo == null)
			{
				return;
			}
			if (!Client.Shop.GetFunc(ShopType.Normal).Unlocked)
			{
				DialogRootController.instance.ShowTipDialog(Client.Shop.GetFunc(ShopType.Normal).Description);
				return;
			}
			if (!UIInfo.ShowItemInfo.Data.CanSell)
			{
				DialogRootController.instance.ShowTipDialog("该物品不可出售");
				return;
			}
			DialogRootController.instance.ShowDialog(DialogType.SellItem, false);
		}

		public CommonButton button;
	}
}
