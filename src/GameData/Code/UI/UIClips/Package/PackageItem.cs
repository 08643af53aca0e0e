/*
 * Scroll-list cell for one bag item: it draws the item icon with its amount, and a click makes it
 * the board's selected item.
 */
using GameClient;

namespace UI
{
	public class PackageItem : BaseListItem
	{
		public override void OnSetItemData(int index, object obj)
		{
			base.OnSetItemData(index, obj);
			// A new object redraws the cell; the same object goes through RefreshData, which also
			// ends in SetItemData, so both paths redraw.
			if (this.data != (BagItemInfo)obj)
			{
				this.data = (BagItemInfo)obj;
				this.SetItemData();
			}
			else
			{
				this.RefreshData();
			}
		}

		public override void OnStopedList()
		{
			base.OnStopedList();
		}

		public override void RefreshData()
		{
			base.RefreshData();
			this.SetItemData();
		}

		private void OnClick()
		{
			PackageBoard.instance.SetItemInfo(this.data);
		}

		public void SetItemData()
		{
			// The count comes from Data.NowAmount and is drawn with the "[b]" prefix.
			this.itemIcon.SetItemIconData(this.data.Data, new int?(this.data.Data.NowAmount), "[b]");
		}

		public CommonItemIcon itemIcon;

		private BagItemInfo data;
	}
}
