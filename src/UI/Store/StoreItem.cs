/*
 * One cell of the store list, bound by the list to a ShopItemInfo through OnSetItemData. It shows
 * the item icon, the name with bundle size, a price coloured by affordability and a sold-out
 * overlay. Clicking it opens the buy dialog through UIInfo.ShowShopItemInfo, and Update keeps the
 * overlay in step with IsSoldOut every frame.
 */
using UnityEngine;
using GameClient;
using Game;
using XLua;

namespace UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class StoreItem : BaseListItem
    {
        public UISprite sprCoinIcon;
        public UILabel labName;
        public UILabel labPrice;

        /// <summary>
        /// Price colours for affordable and unaffordable items.
        /// </summary>
        public Color32 priceColorNormal;
        public Color32 priceColorNoMoney;

        public GameObject goActive;

        public CommonItemIcon itemIcon;

        ShopItemInfo info;

        #region base method

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);

            // A different object rebinds the cell; the same object takes the RefreshData path,
            // which redraws the cell as well.
            if (info != (ShopItemInfo)obj)
            {
                info = (ShopItemInfo)obj;
                SetItemInfo();
            }
            else
            {
                RefreshData();
            }
        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        public override void RefreshData()
        {
            base.RefreshData();

            SetItemInfo();
        }

        #endregion

        void SetItemInfo()
        {
            if (info == null)
            {
                return;
            }

            itemIcon.SetItemIconData(info.Data.Item, (int)info.Data.ItemAmount);
            sprCoinIcon.spriteName = UIData.GetIconName(info.Data.Currency.ItemType);

            labName.text = info.Data.Item.Name;

            // An amount of 0 or below shows the name alone, while 5 appends " x 5".
            if ((int)info.Data.ItemAmount > 0)
            {
                labName.text += " x " + info.Data.ItemAmount;
            }

            labPrice.text = info.Data.CurrencyAmount.ToString();

            if (info.GetBuyState() == ShopItemBuyState.NoCurrency)
            {
                labPrice.color = priceColorNoMoney;
            }
            else
            {
                labPrice.color = priceColorNormal;
            }

            goActive.SetActive(info.IsSoldOut);
        }

        void OnClick()
        {
            // Only the sold-out state blocks here; an unaffordable item still opens the dialog,
            // and the dialog's buy button handles that case.
            if (info.GetBuyState() == ShopItemBuyState.SoldOut)
            {
                DialogRootController.instance.ShowTipDialog("该物品已售罄");
                return;
            }

            UIInfo.ShowShopItemInfo = info;
            DialogRootController.instance.ShowDialog(DialogType.StoreBuy, false);
        }

        void Update()
        {
            if (info.IsSoldOut != goActive.activeSelf)
            {
                // 检查是否售罄
                goActive.SetActive(info.IsSoldOut);
            }
        }
    }
}
