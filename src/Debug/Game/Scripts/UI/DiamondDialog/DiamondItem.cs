/*
 * One entry in the recharge order list, bound to a PayOrderInfo. The list calls OnSetItemData, and
 * SetItemInfo draws the icon, name, price, corner badge and light or halo effect. Clicking a
 * month-card entry only shows a tip. Other entries check the pay state, may ask for confirmation
 * (with gamepad focus in TV mode) and then pay. PayCallback reports the result and on success
 * reopens the diamond panel, which reloads the list. LateUpdate hides the halo while the item is
 * outside the dialog's topPos/downPos band.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class DiamondItem : BaseListItem
    {
        #region DiamondItem Members

        public UISprite sprIcon;
        public UISprite sprFrame;
        public UISprite sprRecommend;
        public UILabel labAmount;
        public UILabel labPrice;
        public UILabel labIntro;
        public UILabel labRecommend;
        public GameObject goRecommend;

        public GameObject goLightPos;
        public GameObject goHaloPos;

        /// <summary>
        /// Compared by reference to decide between a fresh bind and a refresh.
        /// </summary>
        PayOrderInfo info;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);

            // Both branches end in SetItemInfo, because RefreshData also calls it, so the item is
            // redrawn either way.
            if (info != (PayOrderInfo)obj)
            {
                info = (PayOrderInfo)obj;

                SetItemInfo();
            }
            else
            {
                RefreshData();
            }
        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        public override void RefreshData()
        {
            base.RefreshData();
            SetItemInfo();
        }

        void LateUpdate()
        {
            // Runs every frame and needs DiamondDialog.instance and info to be set. SetActive is
            // called only when the halo state would change.
            if (transform.position.y > DiamondDialog.instance.topPos.position.y ||
                transform.position.y < DiamondDialog.instance.downPos.position.y)
            {
                if (goHaloPos.activeSelf)
                {
                    goHaloPos.SetActive(false);
                }
            }
            else
            {
                // Inside the band, the halo is shown exactly for month-card orders.
                if (goHaloPos.activeSelf != (info.Data.OrderType == OrderType.MonthCard))
                {
                    goHaloPos.SetActive(info.Data.OrderType == OrderType.MonthCard);
                }
            }
        }

        private void OnClick()
        {
            // Month-card orders are not bought from this list; a click only shows a tip.
            if (info.Data.OrderType == OrderType.MonthCard)
            {
                DialogRootController.instance.ShowTipDialog("首充赠送");
                return;
            }

            PayState state = info.GetPayState();
            if (state == PayState.CanPay)
            {
                // The config defaults to "true", which pays at once. Any other value, even a
                // different casing, shows the confirmation dialog first.
                if (Client.Config.GetValue("DisableOrderConfirm", "true") == "true")
                {
                    info.Pay(PayCallback);
                }
                else
                {
                    // OK closes the notice and then starts payment; the cancel action is null.
                    DialogRootController.instance.ShowDialog(
                    DialogType.Notice, "是否确认购买“" + info.Data.Name + "”？", () =>
                    {
                        DialogRootController.instance.CloseDialog();
                        info.Pay(PayCallback);
                    }, null, 2, "确 定", "取 消");

                    // In TV mode, focus goes to the notice's cancel button when DefaultFocusCancel
                    // is "true" and to the OK button otherwise. The notice is found with
                    // FindObjectOfType after ShowDialog, and focus is skipped if none exists.
                    if (JoystickInputController.FocusableManager.TVMode)
                    {
                        if (Client.Config.GetValue("DefaultFocusCancel", "false") == "true")
                        {
                            NoticeDialog tempNotice = GameObject.FindObjectOfType<NoticeDialog>();
                            if (tempNotice != null)
                            {
                                JoystickInputController.FocusableManager.Ins.FocusDelayed(tempNotice.butNO.GetComponent<JoystickInputController.FocusableItem>());
                            }
                        }
                        else
                        {
                            NoticeDialog tempNotice = GameObject.FindObjectOfType<NoticeDialog>();
                            if (tempNotice != null)
                            {
                                JoystickInputController.FocusableManager.Ins.FocusDelayed(tempNotice.butOK.GetComponent<JoystickInputController.FocusableItem>());
                            }
                        }
                    }
                }
            }
            else
            {
                // Any state other than CanPay is reported through PayStateMsg.
                PayStateMsg.ShowState(state);
            }
        }

        /// <summary>
        /// ret false shows a failure tip. ret true without a reward offers a retry that calls
        /// Client.IAP.GetReward with this same callback, so retries repeat until a reward arrives
        /// or the player cancels. Success plays a sound and reopens the diamond panel to reload the
        /// list and header.
        /// </summary>
        void PayCallback(bool ret, bool getReward)
        {
            if (ret)
            {
                if (getReward)
                {
                    DialogRootController.instance.ShowTipDialog("充值成功！");
                    AudioController.Instance.SetAudio(AudioName.Audio_Store_Buy, false);
                    DiamondDialog.instance.ShowDiamond();
                }
                else
                {
                    MainNGUIController.Instance.OnError("未查询到相应订单，请稍后重试！\n如果充值成功但未到账，请联系客服！", "重试", () =>
                    {
                        Client.IAP.GetReward(PayCallback);
                    }, "取消", null);
                }
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("支付失败");
            }
        }

        void SetItemInfo()
        {
            if (info == null)
            {
                return;
            }

            sprIcon.atlas = UIData.GetUIAtlas(info.Data.Icon.AtlasName);
            sprIcon.spriteName = info.Data.Icon.SpriteName;
            labAmount.text = info.Data.Name;

            float rate = 1f;
            // The PriceConvert config (default "1") gives the multiplier applied to the order
            // price below.
            float.TryParse(Client.Config.GetValue("PriceConvert", "1"), out rate);

            if (info.Data.OrderType == OrderType.MonthCard)
            {
                labPrice.text = "首充\n赠送";
            }
            else
            {
                // A config entry "Order_Price_" + price overrides the text. Otherwise it is price
                // × rate followed by PriceUnit, or the order's own unit. For example, price 6 and
                // rate 0.5 give "3" followed by the unit.
                labPrice.text = Client.Config.GetValue("Order_Price_" + info.Data.Price, 
                    info.Data.Price * rate + Client.Config.GetValue("PriceUnit", info.Data.Unit));
            }

            labIntro.text = info.Data.Description;

            // The badge shows for recommended or double orders; when both flags are set, the
            // recommended sprite and label win.
            goRecommend.SetActive(info.Data.IsRecommend || info.Data.IsDouble);
            sprRecommend.spriteName = info.Data.IsRecommend ? "Frame_BG_Corner_0": "Icon_UI_CornerUpLeft_Red";
            labRecommend.text = info.Data.IsRecommend ? "推荐" : "十倍";

            // Month cards get the halo instead of the light; afterwards LateUpdate keeps the halo
            // in step with the scroll band.
            if (info.Data.OrderType == OrderType.MonthCard)
            {
                goLightPos.SetActive(false);
                goHaloPos.SetActive(true);
            }
            else
            {
                goLightPos.SetActive(true);
                goHaloPos.SetActive(false);
            }
        }

        #endregion DiamondItem Members
    }
}
