/*
 * A row in the friend list that shows one FriendInfo with stamina and gift actions. SetItemData
 * draws login time, pending stamina, the gift marker and the send-stamina look from the friend's
 * flags. Update keeps the gift button in step with HasGift every frame. Sending and claiming
 * stamina go through FriendInfo, and their callbacks show a tip and redraw on success. The two
 * gift buttons store the friend in UIInfo.ShowFriendInfo and then open their dialog. Each method,
 * including those of the nested callback class, defers to its XLua hook when one is set.
 */
using GameClient;
using System;
using UnityEngine;
using XLua;
namespace UI
{
    public class FriendListItem : BaseListItem
    {
        /// <summary>
        /// Pairs the row with the stamina count read when the claim was clicked, so the success tip
        /// reports that count.
        /// </summary>
        private sealed class GetStaminaCallback
        {
            internal int staCount;
            internal FriendListItem owner;
            private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
            private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_OnGetStaminaResult;
            public GetStaminaCallback()
            {
                if (FriendListItem.GetStaminaCallback._c__Hotfix0_ctor != null)
                {
                    FriendListItem.GetStaminaCallback._c__Hotfix0_ctor.Invoke(this);
                }
            }
            internal void OnGetStaminaResult(bool ret)
            {
                if (FriendListItem.GetStaminaCallback.__Hotfix0_OnGetStaminaResult != null)
                {
                    FriendListItem.GetStaminaCallback.__Hotfix0_OnGetStaminaResult.Invoke(this, ret);
                    return;
                }
                if (ret)
                {
                    DialogRootController.instance.ShowTipDialog("成功领取" + this.staCount + "点体力");
                    this.owner.RefreshData();
                }
            }
        }
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public CommonPlayerIcon icon;
        public UILabel labLoginTime;
        public UILabel labState;
        public UILabel labStaminaCount;
        public UISprite sprIcon;
        public UISprite sprArrow;
        public UISprite sprGetBut;
        public UISprite sprGetGiftBut;
        private FriendInfo info;
        private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_OnSendStaminaResult;
        private static XLua.__Gen_Hotfix_Delegate14 __Hotfix0_OnSetItemData;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_RefreshData;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_SetItemData;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnClick;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_SendStaminaButton;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_GetStaminaButton;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_SendGiftButton;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_GetGiftButton;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Update;
        public FriendListItem()
        {
            if (FriendListItem._c__Hotfix0_ctor != null)
            {
                FriendListItem._c__Hotfix0_ctor.Invoke(this);
            }
        }
        public override void OnSetItemData(int index, object obj)
        {
            if (FriendListItem.__Hotfix0_OnSetItemData != null)
            {
                FriendListItem.__Hotfix0_OnSetItemData.Invoke(this, index, obj);
                return;
            }
            base.OnSetItemData(index, obj);
            // A repeated instance goes to RefreshData, which here only calls SetItemData and does
            // not run a base refresh.
            if (this.info != (FriendInfo)obj)
            {
                this.info = (FriendInfo)obj;
                this.SetItemData();
            }
            else
            {
                this.RefreshData();
            }
        }
        public override void RefreshData()
        {
            if (FriendListItem.__Hotfix0_RefreshData != null)
            {
                FriendListItem.__Hotfix0_RefreshData.Invoke(this);
                return;
            }
            this.SetItemData();
        }
        public void SetItemData()
        {
            if (FriendListItem.__Hotfix0_SetItemData != null)
            {
                FriendListItem.__Hotfix0_SetItemData.Invoke(this);
                return;
            }
            // A row without data keeps whatever it showed before. Nothing is cleared.
            if (this.info == null)
            {
                return;
            }
            this.icon.SetData(this.info);
            this.labStaminaCount.text = "x" + this.info.ReceivedSta;
            // The span is divided by 3600, so it is read as seconds, and integer division decides
            // the cap. Example: 24,000 s gives 6 and is shown as a formatted elapsed time, while
            // 25,200 s gives 7 and shows the fixed six-hour text.
            if (this.info.LoginTime.GetTimeSpan() / 3600L > 6L)
            {
                this.labLoginTime.text = "6小时前登录过";
            }
            else
            {
                this.labLoginTime.text = CommonUtil.GetSingleTime(this.info.LoginTime.GetTimeSpan()) + "前登录过";
            }
            // The claim button shows only while stamina is waiting. The gift button follows
            // HasGift here and again every frame in Update.
            this.sprGetBut.gameObject.SetActive(this.info.ReceivedSta > 0);
            this.sprGetGiftBut.gameObject.SetActive(this.info.HasGift);
            // When stamina can no longer be sent, the icon turns gray and the arrow is hidden.
            // SendStaminaButton checks the same flag.
            if (this.info.CanSendSta)
            {
                this.sprIcon.color = Color.white;
                this.sprArrow.alpha = 1f;
            }
            else
            {
                this.sprIcon.color = UIData.Gray;
                this.sprArrow.alpha = 0f;
            }
        }
        private void OnClick()
        {
            if (FriendListItem.__Hotfix0_OnClick != null)
            {
                FriendListItem.__Hotfix0_OnClick.Invoke(this);
                return;
            }
            UIInfo.ShowChatPlayerInfoDialog(this.info);
        }
        public void SendStaminaButton()
        {
            if (FriendListItem.__Hotfix0_SendStaminaButton != null)
            {
                FriendListItem.__Hotfix0_SendStaminaButton.Invoke(this);
                return;
            }
            if (this.info.CanSendSta)
            {
                this.info.SendSta(new Action<bool>(this.OnSendStaminaResult));
                return;
            }
            // Tip shown when stamina has already been sent today.
            DialogRootController.instance.ShowTipDialog("今日体力已经送过啦");
        }
        public void GetStaminaButton()
        {
            if (FriendListItem.__Hotfix0_GetStaminaButton != null)
            {
                FriendListItem.__Hotfix0_GetStaminaButton.Invoke(this);
                return;
            }
            // Each click creates a new callback, so each claim keeps its own count. A zero count
            // shows a claim-failed tip without calling FriendInfo.
            FriendListItem.GetStaminaCallback callback = new FriendListItem.GetStaminaCallback();
            callback.owner = this;
            callback.staCount = this.info.ReceivedSta;
            if (callback.staCount > 0)
            {
                this.info.GetSta(new Action<bool>(callback.OnGetStaminaResult));
                return;
            }
            DialogRootController.instance.ShowTipDialog("体力领取失败");
        }
        public void SendGiftButton()
        {
            if (FriendListItem.__Hotfix0_SendGiftButton != null)
            {
                FriendListItem.__Hotfix0_SendGiftButton.Invoke(this);
                return;
            }
            // Stores this friend in the shared UIInfo.ShowFriendInfo slot before opening the
            // send-gift dialog. The slot holds the last friend set until another row overwrites
            // it.
            UIInfo.ShowFriendInfo = this.info;
            DialogRootController.instance.ShowDialog(DialogType.SendGift, false);
        }
        public void GetGiftButton()
        {
            if (FriendListItem.__Hotfix0_GetGiftButton != null)
            {
                FriendListItem.__Hotfix0_GetGiftButton.Invoke(this);
                return;
            }
            // Uses the same shared slot as SendGiftButton, but opens the get-gift dialog.
            UIInfo.ShowFriendInfo = this.info;
            DialogRootController.instance.ShowDialog(DialogType.GetGift, false);
        }
        private void Update()
        {
            if (FriendListItem.__Hotfix0_Update != null)
            {
                FriendListItem.__Hotfix0_Update.Invoke(this);
                return;
            }
            if (this.info == null)
            {
                return;
            }
            // Polls HasGift every frame, so the gift button can hide or show without the list
            // redrawing the row.
            this.sprGetGiftBut.gameObject.SetActive(this.info.HasGift);
        }
        private void OnSendStaminaResult(bool ret)
        {
            if (FriendListItem.__Hotfix0_OnSendStaminaResult != null)
            {
                FriendListItem.__Hotfix0_OnSendStaminaResult.Invoke(this, ret);
                return;
            }
            if (ret)
            {
                // Failure shows nothing. Success redraws the row, which grays the icon once
                // CanSendSta reads false.
                DialogRootController.instance.ShowTipDialog("体力赠送成功");
                this.RefreshData();
            }
        }
    }
}
