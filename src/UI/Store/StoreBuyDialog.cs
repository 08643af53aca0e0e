/*
 * Fills the purchase dialog from UIInfo.ShowShopItemInfo each time it is enabled and clears that
 * value on disable, so the caller must set it before opening the dialog. Labels show the item's
 * name, owned count, description, story, bundle amount and price, using colour tags built by
 * UIData.
 */
using UnityEngine;
using GameClient;
using Game;
using XLua;

namespace UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class StoreBuyDialog : MonoBehaviour
    {
        public UISprite sprCoinIcon;
        public UILabel labName;
        public UILabel labNowAmount;
        public UILabel labDescription;
        public UILabel labStory;
        public UILabel labBuyAmount;
        public UILabel labPrice;

        /// <summary>
        /// Colours for the owned count, the fragment count and the bought amount.
        /// </summary>
        public Color32 amountColor;
        public Color32 chipColor;
        public Color32 buyColor;

        public CommonItemIcon itemIcon;

        ShopItemInfo info;

        void OnEnable()
        {
            SetData(UIInfo.ShowShopItemInfo);
        }

        void OnDisable()
        {
            UIInfo.ShowShopItemInfo = null;
        }

        void SetData(ShopItemInfo _info)
        {
            // A null item only logs and leaves the previous contents on screen.
            if (_info == null)
            {
                Debug.Log("*****ShopItemInfo is null!*****");
                return;
            }

            info = _info;

            // icon
            itemIcon.SetItemIconData(info.Data.Item, null);

            sprCoinIcon.spriteName = UIData.GetIconName(info.Data.Currency.ItemType);

            labName.text = info.Data.Item.Name;
            labNowAmount.text = UIData.StrColorDarkRed + "拥有 " + UIData.ColorText(info.Data.Item.NowAmount.ToString(), amountColor) + " 件";
            labDescription.text = info.Data.Item.GetDescription();
            labStory.text = info.Data.Item.Story;

            labBuyAmount.text = UIData.StrColorBrown + "购买 [c]" + UIData.ColorText(info.Data.ItemAmount.ToString(), buyColor) + "[/c] 件";

            labPrice.text = info.Data.CurrencyAmount.ToString();

            // Rune stone fragments also show owned fragments against the amount the first parent
            // recipe needs, for example 3/10.
            if (info.Data.Item.ItemType == ItemType.RuneStoneFrag)
            {
                // 符石需要显示合成数量
                labDescription.text += "\n\n合成需要碎片： " + UIData.ColorText(info.Data.Item.NowAmount.ToString(), chipColor) + "/" + info.Data.Item.ParentList[0].SubItemAmount[0];
            }
        }
    }
}
