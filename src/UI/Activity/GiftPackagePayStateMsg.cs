/*
 * Maps a gift package state to a tip: purchase limit reached, package not open yet, payment in
 * progress, payment disabled, or no order for the price. Any other state shows nothing.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class GiftPackagePayStateMsg
    {
        public static void ShowState(GiftPackageState state)
        {
            switch (state)
            {
                case GiftPackageState.Limited:
                    DialogRootController.instance.ShowTipDialog("已到达购买次数上限");
                    break;
                case GiftPackageState.Locked:
                    DialogRootController.instance.ShowTipDialog("活动礼包未开启，暂不可购买");
                    break;
                case GiftPackageState.IsPaying:
                    DialogRootController.instance.ShowTipDialog("正在支付中...");
                    break;
                case GiftPackageState.PayNotEnable:
                    DialogRootController.instance.ShowTipDialog("支付功能未开启");
                    break;
                case GiftPackageState.NoOrder:
                    DialogRootController.instance.ShowTipDialog("该价格无可用的订单");
                    break;
            }
        }
    }
}
