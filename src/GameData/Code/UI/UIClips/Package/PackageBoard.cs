/*
 * Drives the bag screen: a scroll list of items in the chosen class and a detail panel for the
 * selected item. The selection lives in UIInfo.ShowItemClass and UIInfo.ShowItemInfo, which the
 * tag, get and sale buttons also read. Those components reach the board through the static
 * instance, and after a successful use they call UpdatePackage to rebuild both the list and the
 * detail panel from UIInfo.
 */
using System.Collections.Generic;
using GameClient;
using UnityEngine;

namespace UI
{
	public class PackageBoard : MonoBehaviour
	{
		private void Awake()
		{
			// Holds the most recently awoken board; the other package components depend on it
			// being set.
			PackageBoard.instance = this;
		}

		private void OnEnable()
		{
			// Defers the first refresh by 0.01 seconds instead of running it inside OnEnable.
			base.Invoke("UpdatePackage", 0.01f);
		}

		private void OnDisable()
		{
			this.scrollContent.ClearData();
		}

		public void UpdatePackage()
		{
			this.SetItemListInfo(UIInfo.ShowItemClass);
			this.SetItemInfo(UIInfo.ShowItemInfo);
		}

		public void SetItemListInfo(ItemClass _class)
		{
			// Storing the class in UIInfo lets PackageTagButton compare against it when it
			// highlights tabs.
			if (UIInfo.ShowItemClass != _class)
			{
				UIInfo.ShowItemClass = _class;
			}
			List<BagItemInfo> items = Client.Bag.GetItems(_class);
			// Items are copied into a List<object> because setData takes untyped entries.
			List<object> list = new List<object>();
			for (int i = 0; i < items.Count; i++)
			{
				list.Add(items[i]);
			}
			this.scrollContent.setData(list);
		}

		public void SetItemInfo(BagItemInfo _data)
		{
			this.info = _data;
			if (this.info == null)
			{
				// When nothing is visible, the board shows the empty background and no detail
				// panel.
				if (!Client.Bag.HasVisableItem)
				{
					this.goItemInfo.SetActive(false);
					this.goEmptyBack.SetActive(true);
					return;
				}
				// Falls back to the first item of ItemClass.All, whatever the current class filter
				// is. This relies on HasVisableItem meaning that list is not empty.
				this.info = Client.Bag.GetItems(ItemClass.All)[0];
				this.goItemInfo.SetActive(true);
				this.goEmptyBack.SetActive(false);
			}
			else if ((int)this.info.Amount <= 0)
			{
				// An item whose amount has dropped to zero, such as after its last use, clears the
				// selection and shows the empty panel.
				this.info = null;
				UIInfo.ShowItemInfo = null;
				this.goItemInfo.SetActive(false);
				this.goEmptyBack.SetActive(true);
				return;
			}
			else if (!this.goItemInfo.activeSelf)
			{
				this.goItemInfo.SetActive(true);
				this.goEmptyBack.SetActive(false);
			}
			if (UIInfo.ShowItemInfo != this.info)
			{
				UIInfo.ShowItemInfo = this.info;
			}
			// Only the detail panel is filled below; the list is left as it is.
			this.itemIcon.SetItemIconData(this.info.Data, null, string.Empty);
			this.labItemName.text = this.info.Data.Name;
			this.labItemAmount.text = string.Concat(new object[]
			{
				"拥有 [c]",
				UIData.StrColorOrange,
				this.info.Amount,
				UIData.StrColorEnd,
				"[/c] 件"
			});
			this.labItemIntro.text = this.info.Data.GetDescription();
			this.labItemStroy.text = this.info.Data.Story;
			this.labItemSalePrice.text = this.info.Data.SellingPrice.ToString();
			// The button label depends on the type: usable types, fragments and everything else
			// each get their own text. RuneStone also rewrites the intro with its numbers tinted
			// by numberColor.
			switch (this.info.Data.ItemType)
			{
			case ItemType.ExpPotion:
			case ItemType.StaminaPotion:
			case ItemType.MonthCardTicket:
			case ItemType.EnergyPotion:
			case ItemType.GiftBox:
			case ItemType.SkillPotion:
			case ItemType.RewardMonthCard:
			case ItemType.RewardBox:
				this.labGetButton.text = "使用";
				break;
			case ItemType.RuneStoneFrag:
				this.labGetButton.text = "合成";
				break;
			case ItemType.RuneStone:
				this.labItemIntro.text = ((RuneStone)this.info.Data).GetDescription(UIData.Get16Color(this.numberColor, true));
				this.labGetButton.text = "获得";
				break;
			default:
				this.labGetButton.text = "获得";
				break;
			}
			// Resets the scroll view after a delay of one frame's deltaTime.
			base.Invoke("UpdateScrollView", Time.deltaTime);
		}

		private void UpdateScrollView()
		{
			this.scrollView.gameObject.SendMessage("ResetPosition");
		}

		public static PackageBoard instance;

		public AdvenceListContent scrollContent;

		public UIScrollView scrollView;

		public GameObject goItemInfo;

		public GameObject goEmptyBack;

		public CommonItemIcon itemIcon;

		public UILabel labItemName;

		public UILabel labItemAmount;

		public UILabel labItemIntro;

		/// <summary>
		/// Used only to colour the numbers in RuneStone descriptions.
		/// </summary>
		public Color32 numberColor;

		public UILabel labItemStroy;

		public UILabel labItemSalePrice;

		public PackageSaleButton saleButton;

		public PackageGetButton getButton;

		public UILabel labGetButton;

		public PackageTagButton[] tagButton;

		private BagItemInfo info;
	}
}
