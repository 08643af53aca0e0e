/*
 * Shows one shop's goods in a scrolling list and steps between unlocked shops. SetStoreData swaps
 * the header currency display, moves the auto-refresh subscription to the new shop and requests
 * its goods, and the callback fills the list through SetItemList. The shown shop type lives in
 * UIInfo.ShowShopType, which the store buttons, tags and refresh button also read or write.
 * OnEnable attaches the back-navigation handler, and OnDisable removes it along with the refresh
 * handler.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;
using Game;
using XLua;

namespace UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class StoreBoard : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; other store controls reach the board through it.
        /// </summary>
        public static StoreBoard instance;

        public AdvenceListContent scrollContent;

        public UILabel labTitle;

        public UILabel labNextTime;

        /// <summary>
        /// List cell widths: widthS when the shop has more than 6 slots, widthL otherwise.
        /// </summary>
        public int widthL = 390;
        public int widthS = 360;

        public GameObject goldCoin;

        public StoreTopCoin StoreCoin;

        ShopInfo info = null;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            UpdateStoreData();

            Invoke("CheckGoldItem", 0.01f);

            MainNGUIController.Instance.OnBack += OnBack;
        }

        void OnDisable()
        {
            scrollContent.ClearData();

            if (info != null)
            {
                info.OnAutoRefresh -= AutoRefresh;
            }

            MainNGUIController.Instance.OnBack -= OnBack;
        }

        public void UpdateStoreData()
        {
            SetStoreData(Client.Shop.GetShop(UIInfo.ShowShopType));
        }

        public void SetStoreData(ShopInfo _info)
        {
            // Unsubscribe the previous shop first so that switching shops does not leave its
            // refresh handler attached.
            if (info != null)
            {
                info.OnAutoRefresh -= AutoRefresh;
            }

            info = _info;

            if (info.Data.ShopType == ShopType.Normal)
            {
                goldCoin.SetActive(true);
                StoreCoin.gameObject.SetActive(false);
            }
            else
            {
                goldCoin.SetActive(false);
                StoreCoin.gameObject.SetActive(true);
                StoreCoin.SetData(info.Data.RefreshCurrency);
            }

            UIInfo.ShowShopType = _info.Data.ShopType;

            labTitle.text = _info.Data.Name;

            _info.OnAutoRefresh += AutoRefresh;

            // The callback reads the field info, so if another shop is set before it returns, the
            // newer shop is listed.
            _info.GetShopItem((ret, isNew) => {
                if (ret)
                {
                    SetItemList(info);
                }
            });
        }

        public void LeftButton()
        {
            ShopInfo info = GetNextShop((int)UIInfo.ShowShopType, -1);

            // When no other shop is unlocked, the search wraps back to the current type.
            if (info.Data.ShopType == UIInfo.ShowShopType)
            {
                DialogRootController.instance.ShowTipDialog("其他商店暂未开启");
                return;
            }

            SetStoreData(info);
        }

        public void RightButton()
        {
            ShopInfo info = GetNextShop((int)UIInfo.ShowShopType, 1);

            if (info.Data.ShopType == UIInfo.ShowShopType)
            {
                DialogRootController.instance.ShowTipDialog("其他商店暂未开启");
                return;
            }

            SetStoreData(info);
        }

        /// <summary>
        /// Steps by Change through shop type numbers, wrapping with CheckNextShop, and recurses
        /// past locked shops; with 3 shops, starting from 3 with Change 1, 4 wraps to 1, and a
        /// locked 1 moves on to 2.
        /// </summary>
        ShopInfo GetNextShop(int index, int Change)
        {
            index = CheckNextShop(index + Change);
            var shop = Client.Shop.GetShop((ShopType)index);

            if (!shop.GetFunc().Unlocked)
            {
                shop = GetNextShop(index, Change);
            }

            return shop;
        }

        /// <summary>
        /// Keeps the index within 1..ShopCount: past the end goes to 1, and below 1 goes to
        /// ShopCount.
        /// </summary>
        int CheckNextShop(int index)
        {
            if (index > Client.Shop.ShopCount)
            {
                index = 1;
            }
            else if (index < 1)
            {
                index = Client.Shop.ShopCount;
            }

            return index;
        }

        void AutoRefresh()
        {
            MenuType menu = MainNGUIController.Instance.CurrentMenuType;

            // Redraws only while a store menu is current; any open dialogs are then closed one at
            // a time until none remains.
            if (menu != MenuType.NormalStore
                && menu != MenuType.ArenaStore
                && menu != MenuType.ConquestStore
                && menu != MenuType.MeleePVPStore)
            {
                return;
            }

            while (MainNGUIController.Instance.CurrentDialogType != DialogType.None)
            {
                DialogRootController.instance.CloseDialog();
            }

            SetItemList(info);
        }

        void SetItemList(ShopInfo _info)
        {
            int hour = _info.GetNextAutoRefreshTime();
            labNextTime.text = "下次自动刷新时间：";

            // Hours over 24 mean tomorrow: 26 shows tomorrow at 2, and 20 shows today at 20.
            if (hour > 24)
            {
                labNextTime.text += "明日" + (hour - 24) + "点";
            }
            else
            {
                labNextTime.text += "今日" + hour + "点";
            }

            if (_info.Data.Slot > 6)
            {
                scrollContent.cellWidth = widthS;
            }
            else
            {
                scrollContent.cellWidth = widthL;
            }

            List<object> items = new List<object>();
            var item_list = _info.OnSaleItems;

            for (int i = 0; i < item_list.Count; i++)
            {
                items.Add(item_list[i]);
            }

            scrollContent.setData(items);
        }

        void CheckGoldItem()
        {
            var itemlist = Client.Bag.GetItems(ItemType.GoldTicket);

            if (itemlist.Count > 0)
            {
                UIInfo.ShowSellGoldItemList = itemlist;
                DialogRootController.instance.ShowDialog(DialogType.SellGoldItem, false);
            }
        }

        public void OnBack(MainNGUIType last, MainNGUIType now)
        {
            // Refreshes the visible cells once navigation returns to a state with no dialog open.
            if (now.dialog == DialogType.None)
            {
                scrollContent.RefreshItemData();
            }
        }
    }
}
