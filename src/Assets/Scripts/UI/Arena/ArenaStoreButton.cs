/*
 * On click, opens the arena store when its shop function is unlocked, setting UIInfo.ShowShopType
 * before showing the menu; when it is locked, shows that function's description as a tip instead.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class ArenaStoreButton : MonoBehaviour
    {
        void OnClick()
        {
            if (Client.Shop.GetFunc(ShopType.Arena).Unlocked)
            {
                UIInfo.ShowShopType = ShopType.Arena;
                MenuRootController.instance.ShowMenu(MenuType.ArenaStore, false);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog(Client.Shop.GetFunc(ShopType.Arena).Description);
            }
        }
    }
}
