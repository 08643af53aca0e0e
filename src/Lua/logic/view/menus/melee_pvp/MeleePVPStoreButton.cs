/*
 * On click, opens the melee coin store menu if the ShopType.Melee shop function is unlocked,
 * otherwise shows that function's Description as a tip.
 */
using GameClient; 
using UnityEngine;

namespace UI
{
    /// <summary>
    /// PVP角斗场角斗币商店按钮
    /// </summary>
    public class MeleePVPStoreButton : MonoBehaviour
    {
        void OnClick()
        {
            if (Client.Shop.GetFunc(ShopType.Melee).Unlocked)
            {
                UIInfo.ShowShopType = ShopType.Melee;
                MenuRootController.instance.ShowMenu(MenuType.MeleePVPStore, false, 1);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog(Client.Shop.GetFunc(ShopType.Melee).Description);
            }
        }
    }
}
