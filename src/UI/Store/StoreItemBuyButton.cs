/*
 * Buys the item held in UIInfo.ShowShopItemInfo according to its buy state. Lack of gold or gems
 * opens the matching top-up prompt, other currencies and sold-out items show a tip, and an allowed
 * purchase plays the buy sound and closes the dialog once the request reports success.
 */
using UnityEngine;
using GameClient;
using Game;
using XLua;

namespace UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class StoreItemBuyButton : MonoBehaviour
    {
        void OnClick()
        {
            // Relies on the buy dialog having set ShowShopItemInfo; that dialog clears it when
            // disabled.
            switch (UIInfo.ShowShopItemInfo.GetBuyState())
            {
                case ShopItemBuyState.NoCurrency:
                    switch (UIInfo.ShowShopItemInfo.Data.Currency.ItemType)
                    {
                        case ItemType.Gold:
                            UIInfo.ShowNoGoldTip("金币不足，是否使用炼金术？");
                            break;
                        case ItemType.Gem:
                            UIInfo.ShowNoGemTip();
                            break;
                        default:
                            DialogRootController.instance.ShowTipDialog("您的" + UIInfo.ShowShopItemInfo.Data.Currency.Name + "数目不足，无法购买");
                            break;
                    }
                    break;
                case ShopItemBuyState.SoldOut:
                    DialogRootController.instance.ShowTipDialog("该物品已售罄");
                    break;
                case ShopItemBuyState.CanBuy:
                    // On failure nothing happens and the dialog stays open.
                    UIInfo.ShowShopItemInfo.Buy((ret) => {
                        if (ret)
                        {
                            AudioController.Instance.SetAudio(AudioName.Audio_Store_Buy, false, AudioState.Play);
                            DialogRootController.instance.CloseDialog();
                        }
                    });
                    break;
                default: return;
            }
        }
    }
}
