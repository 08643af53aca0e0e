/*
 * Shows one gift package's name, button text and reward list in a dialog, and lets the player buy
 * it. Show stores the task and an optional checker in static fields and then opens the dialog, so
 * OnEnable can read them; OnDisable clears both, so each opening has to go through Show. OnEnable
 * uses the task's own checker when none was passed, and closes itself with a tip if either value
 * is missing. Buy asks the checker for the package state and buys only when it is CanBuy.
 * PayCallback then opens a reward dialog, offers a retry prompt or shows a failure tip.
 */
using System.Collections.Generic;
using GameClient;
using UnityEngine;

namespace UI
{
    public class ActivityPackageInfoDialog : MonoBehaviour
    {
        /// <summary>
        /// Static so that Show can hand data to the instance that DialogRootController activates.
        /// Reset to null in OnDisable.
        /// </summary>
        private static TaskInfo info;
        private static GiftPackageChecker checker;

        public UILabel txtName;
        public UILabel txtBtnText;
        public AdvenceListContent loopListGo;

        public static void Show(TaskInfo info, GiftPackageChecker checker = null)
        {
            ActivityPackageInfoDialog.info = info;
            ActivityPackageInfoDialog.checker = checker;
            DialogRootController.instance.ShowDialog(DialogType.ActivityPackageInfo);
        }

        void OnEnable()
        {
            if (info == null)
            {
                DialogRootController.instance.CloseDialog();
                DialogRootController.instance.ShowTipDialog("该礼包信息不存在");
                return;
            }
            // A checker passed to Show takes priority. Otherwise the task's checker is used only
            // if it is a GiftPackageChecker, and any other type leaves this null.
            if (checker == null)
            {
                if (info.TaskChecker is GiftPackageChecker)
                {
                    checker = info.TaskChecker as GiftPackageChecker;
                }
                else
                {
                    checker = null;
                }
            }
            if (checker == null)
            {
                DialogRootController.instance.CloseDialog();
                DialogRootController.instance.ShowTipDialog("该礼包信息不存在");
                return;
            }
            txtName.text = info.Data.Name;
            txtBtnText.text = info.Data.GotoBtnText;
            // Rewards are copied into an object list because setData takes List<object>.
            // RewardList must not be null, since its Count is read.
            List<ItemInfo> l = info.Data.RewardList;
            List<object> ls = new List<object>();
            for (int i = 0; i < l.Count; i++)
            {
                ls.Add(l[i]);
            }
            loopListGo.setData(ls);
        }

        void OnDisable()
        {
            info = null;
            checker = null;
        }

        public void Buy()
        {
            if (checker != null)
            {
                // Any state other than CanBuy is reported through GiftPackagePayStateMsg, and no
                // purchase is started.
                var state = checker.GetGiftPackageState();
                if (state == GiftPackageState.CanBuy)
                {
                    checker.BuyGiftPackage(PayCallback);
                }
                else
                {
                    GiftPackagePayStateMsg.ShowState(state);
                }
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("活动礼包信息错误");
            }
        }

        /// <summary>
        /// ret false means the purchase failed. ret true with a null list means no order was found.
        /// A non-null list is the set of granted rewards.
        /// </summary>
        void PayCallback(bool ret, List<RewardItemInfo> list)
        {
            if (ret)
            {
                if (list != null)
                {
                    // Closes this dialog first. The UIInfo fields are set before ShowDialog so the
                    // GetItem dialog can read the title and rewards when it opens.
                    DialogRootController.instance.CloseDialog();
                    UIInfo.GetItemDialogTitle = "成功购买";
                    UIInfo.ShowRewardItemInfoList = list;
                    DialogRootController.instance.ShowDialog(DialogType.GetItem);
                }
                else
                {
                    MainNGUIController.Instance.OnError("未查询到相应订单，请稍后重试！\n如果充值成功但未到账，请联系客服！",
                        "重试", () =>
                        {
                            // Retry asks for the reward again with this same callback, so the
                            // no-order prompt can repeat as many times as the player retries.
                            Client.Activity.GetGiftPackageReward(PayCallback);
                        }, "取消");
                }
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("购买活动礼包失败");
            }
        }
    }
}
