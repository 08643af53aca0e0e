/*
 * Handles the buy action for the package currently held by GiftBuyDialog. If the package can be
 * bought, it buys at once or first asks for confirmation, depending on the DisableOrderConfirm
 * config value; otherwise it explains why buying is blocked. PayCallback receives the purchase
 * result. When a purchase succeeds but returns no reward list, it offers a retry that re-queries
 * rewards for real-money packages.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using UI;
using GameClient;

namespace UI
{
	public class GiftItemBuyButton : MonoBehaviour 
	{
        

		private GiftPackage info = null;

        void OnClick()
        {
            // The package is read from GiftBuyDialog at click time, so the button acts on whatever
            // the dialog last showed; PayCallback later reads this same field.
            info = GiftBuyDialog.GiftPackage;
            if (info.CanBuy)
            {
                if(Client.Config.GetValue("DisableOrderConfirm","false") == "true")
                {
                    info.Buy(PayCallback);
                }
                else
                {
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "是否确认购买“"+info.Name+"”？", () =>
                    {
                        DialogRootController.instance.CloseDialog();
                        info.Buy(PayCallback);
                    });
                    // In TV mode, joystick focus moves to a button of the NoticeDialog that was
                    // just opened; the DefaultFocusCancel config value chooses No over OK.
                    if (JoystickInputController.FocusableManager.TVMode)
                    {
                        if (Client.Config.GetValue("DefaultFocusCancel", "false") == "true")
                        {
                            var dialog = UnityEngine.Object.FindObjectOfType<NoticeDialog>();
                            if (dialog != null)
                            {
                                JoystickInputController.FocusableManager.Ins.FocusDelayed(dialog.butNO.GetComponent<JoystickInputController.FocusableItem>());
                            }
                        }
                        else
                        {
                            var dialog = UnityEngine.Object.FindObjectOfType<NoticeDialog>();
                            if (dialog != null)
                            {
                                JoystickInputController.FocusableManager.Ins.FocusDelayed(dialog.butOK.GetComponent<JoystickInputController.FocusableItem>());
                            }
                        }
                    }
                }
            }
            else
            {
                // Buy states not listed in this switch produce no message.
                switch(info.GetBuyState())
                {
                    case GiftPackageBuyState.NoCurrency:
                        DialogRootController.instance.ShowTipDialog(info.Name+"货币不足");
                        // Gem-priced packages lead to the gem shortage prompt; any other currency
                        // falls through to the gold prompt.
                        if(info.Currency.Data.ItemType == ItemType.Gem)
                        {
                            UIInfo.ShowNoGemTip();
                        }
                        else
                        {
                            UIInfo.ShowNoGoldTip("金币不足，是否使用炼金术？");
                        }
                        break;
                    case GiftPackageBuyState.PayNotEnabled:
                        DialogRootController.instance.ShowTipDialog(info.Name + "支付功能尚未开启");
                        break;
                    case GiftPackageBuyState.IsPaying:
                        DialogRootController.instance.ShowTipDialog(info.Name + "正在支付中");
                        break;
                }
            }
        }

        void PayCallback(bool ret,List<RewardItemInfo> getReward)
        {
            if (ret)
            {
                // A successful result with a null reward list is treated as an order not yet
                // found, not as a failure.
                if (getReward != null)
                {
                    DialogRootController.instance.ShowTipDialog("充值成功！");
                    AudioController.Instance.SetAudio(AudioName.Audio_Store_Buy, false, AudioState.Play);
                    DiamondDialog.instance.RefreshPackageList();
                    DialogRootController.instance.CloseAllDialog();
                }
                else
                {
                    MainNGUIController.Instance.OnError("未查询到相应订单，请稍后重试！\n如果充值成功但未到账，请联系客服！", "重试", () =>
                        {
                            // Retry re-queries only for real-money packages; for any other package
                            // it does nothing.
                            if (info.IsRMB)
                            {
                                Client.GiftPackage.GetReward(PayCallback);
                            }
                        }, "取消",null);
                }
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("支付失败");
            }
        }
	}
}
