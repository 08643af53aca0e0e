/*
 * On click, opens the conquest store if that shop function is unlocked, setting ShowShopType
 * first; otherwise shows the function's description as a tip.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class ConquestStoreButton : MonoBehaviour
    {
        
        void OnClick()
        {
            if (Client.Shop.GetFunc(ShopType.Conquest).Unlocked)
            {
                UIInfo.ShowShopType = ShopType.Conquest;
                MenuRootController.instance.ShowMenu(MenuType.ConquestStore, false, 1);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog(Client.Shop.GetFunc(ShopType.Conquest).Description);
            }
        }
    }
}
