/*
 * Turns a non-payable PayState into a tip message through a static call, so no instance is needed.
 * States without a case here, such as CanPay, show nothing.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class PayStateMsg : MonoBehaviour
    {
        #region PayStateMsg Members

        public static void ShowState(PayState state)
        {
            switch (state)
            {
                case PayState.IsPaying:
                    DialogRootController.instance.ShowTipDialog("正在支付中...");
                    break;
                case PayState.NotAvaliable:
                    DialogRootController.instance.ShowTipDialog("不满足订单条件");
                    break;
                case PayState.NotEnabled:
                    DialogRootController.instance.ShowTipDialog("支付功能未开启");
                    break;
            }
        }
        #endregion PayStateMsg Members
    }
}
