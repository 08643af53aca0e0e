/*
 * Fills a list row for one gift package task from a TaskInfo: icon, optional frame, name, button
 * text and purchase-limit progress. OnSetItemData accepts only TaskInfo items. SetItemData caches
 * the task's checker, which Buy uses and ShowContent passes on to ActivityPackageInfoDialog.Show.
 * Buy and PayCallback follow the same flow as that dialog, except that on success the reward
 * dialog opens without closing anything first.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class ActivityPackageItem : BaseListItem
    {
        public UILabel txtName;
        public UILabel txtLimitTimes;
        public UILabel txtBtnText;
        public UISprite imgIcon;
        public UISprite imgFrame;

        private TaskInfo info;
        private GiftPackageChecker checker;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // A null entry logs an error and keeps the previous info. A non-TaskInfo object is
            // ignored without any message.
            if (obj == null)
            {
                Debug.LogError("Gift Package Info is Null!");
                return;
            }
            if (obj is TaskInfo)
            {
                info = obj as TaskInfo;
                SetItemData();
            }
        }

        /// <summary>
        /// Re-reads the cached task, so the limit progress and texts pick up changes without new
        /// item data.
        /// </summary>
        public override void RefreshData()
        {
            base.RefreshData();
            SetItemData();
        }

        private void SetItemData()
        {
            imgIcon.atlas = UIData.GetUIAtlas(info.Data.Icon.AtlasName);
            imgIcon.spriteName = info.Data.Icon.SpriteName;
            // The frame is shown only for icons that come from an atlas other than "UI Atlas".
            imgFrame.gameObject.SetActive(info.Data.Icon.AtlasName != "UI Atlas");
            txtName.text = info.Data.Name;
            // An empty or null button text falls back to the default buy label.
            txtBtnText.text = string.IsNullOrEmpty(info.Data.GotoBtnText) ? "购买" : info.Data.GotoBtnText;
            // The limit label is a fixed prefix followed by the task's ProgressStr.
            txtLimitTimes.text = "限购 " + info.ProgressStr;
            if (info.TaskChecker is GiftPackageChecker)
            {
                // Stays null for tasks whose checker is of another type. Buy then shows an error
                // tip instead of buying.
                checker = info.TaskChecker as GiftPackageChecker;
            }
            else
            {
                checker = null;
            }
        }

        public void ShowContent()
        {
            ActivityPackageInfoDialog.Show(info, checker);
        }

        public void Buy()
        {
            if (checker != null)
            {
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

        void PayCallback(bool ret, List<RewardItemInfo> list)
        {
            if (ret)
            {
                if (list != null)
                {
                    // UIInfo is filled before ShowDialog because the GetItem dialog reads the
                    // title and reward list from there.
                    UIInfo.GetItemDialogTitle = "成功购买";
                    UIInfo.ShowRewardItemInfoList = list;
                    DialogRootController.instance.ShowDialog(DialogType.GetItem);
                }
                else
                {
                    MainNGUIController.Instance.OnError("未查询到相应订单，请稍后重试！\n如果充值成功但未到账，请联系客服！",
                        "重试", () =>
                        {
                            // Retry re-queries the reward with this callback, so the prompt can
                            // repeat until an order is found or the player cancels.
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
