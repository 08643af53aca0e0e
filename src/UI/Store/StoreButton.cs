/*
 * Opens the store menu on this button's shop type when that shop is unlocked, recording the type
 * in UIInfo.ShowShopType for StoreBoard; a locked shop shows its description as a tip.
 */
using UnityEngine;
using GameClient;
using Game;
using XLua;

namespace UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class StoreButton : MonoBehaviour
    {
        public ShopType type = ShopType.Normal;

        void OnClick()
        {
            var func = Client.Shop.GetFunc(type);

            if (func.Unlocked)
            {
                UIInfo.ShowShopType = type;
                MenuRootController.instance.ShowMenu(MenuType.NormalStore, false, 1);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog(func.Description);
            }
        }
    }
}
