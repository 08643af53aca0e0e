/*
 * Asks the player to confirm a manual refresh of the current shop, showing the cost, the currency
 * and today's manual refresh count. On confirm it closes the notice, then either shows a top-up
 * prompt when currency is short or requests new goods and reloads StoreBoard on success.
 */
using UnityEngine;
using GameClient;
using Game;
using XLua;

namespace UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class StoreRefreshButton : MonoBehaviour
    {
        void OnClick()
        {
            // The shop is read once at click time, so the confirm callback acts on that shop even
            // if the selection changes.
            ShopInfo info = Client.Shop.GetShop(UIInfo.ShowShopType);

            DialogRootController.instance.ShowDialog(DialogType.Notice, "显示一批新货物需要消耗" + info.RefreshCost + info.Data.RefreshCurrency.Name + "\n是否继续？（今日已刷新" + info.TodayManualRefresh + "次）",
                () => {
                    DialogRootController.instance.CloseDialog();

                    // The state is checked after confirmation, not when the notice opens.
                    switch (info.GetRefreshState())
                    {
                        case ShopRefreshState.NoCurrency:
                            switch (info.Data.RefreshCurrency.ItemType)
                            {
                                case ItemType.Gold:
                                    UIInfo.ShowNoGoldTip("金币不足，是否使用炼金术？");
                                    break;
                                case ItemType.Gem:
                                    UIInfo.ShowNoGemTip();
                                    break;
                                default:
                                    DialogRootController.instance.ShowTipDialog("您的" + info.Data.RefreshCurrency.Name + "数目不足，无法刷新");
                                    break;
                            }
                            break;
                        case ShopRefreshState.CanRefresh:
                            info.RefreshShopItem((ret) => {
                                if (ret)
                                {
                                    StoreBoard.instance.UpdateStoreData();
                                }
                            });
                            break;
                        // Any other state shows a generic error tip.
                        default: DialogRootController.instance.ShowTipDialog("未知错误"); return;
                    }
                }, null, DialogNoticeType.singlebtn, "确 定", "取 消");
        }
    }
}
