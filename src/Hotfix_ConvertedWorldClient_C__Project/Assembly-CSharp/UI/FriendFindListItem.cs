/*
 * A row in the friend-search result list that shows one PlayerInfo with a friend-request button.
 * The list passes each row's object to OnSetItemData. A new player triggers SetItemData and the
 * same player triggers RefreshData, and both paths redraw the icon and the button state. Clicking
 * the row opens the chat player-info dialog. The request button sends a friend request, and on
 * success the row refreshes and a tip appears. Each method defers to its XLua hook when one is
 * set.
 */
using GameClient;
using System;
using XLua;
namespace UI
{
    public class FriendFindListItem : BaseListItem
    {
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public CommonPlayerIcon icon;
        public UILabel labLoginTime;
        public UILabel labState;
        public CommonButton butRequest;
        private PlayerInfo info;
        private static XLua.__Gen_Hotfix_Delegate14 __Hotfix0_OnSetItemData;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_RefreshData;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_SetItemData;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnClick;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_RequestButton;
        private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_OnRequestFriendResult;
        public FriendFindListItem()
        {
            if (FriendFindListItem._c__Hotfix0_ctor != null)
            {
                FriendFindListItem._c__Hotfix0_ctor.Invoke(this);
            }
        }
        public override void OnSetItemData(int index, object obj)
        {
            if (FriendFindListItem.__Hotfix0_OnSetItemData != null)
            {
                FriendFindListItem.__Hotfix0_OnSetItemData.Invoke(this, index, obj);
                return;
            }
            base.OnSetItemData(index, obj);
            // Compares references after the cast, so obj must be a PlayerInfo or null. Getting the
            // same instance again takes the RefreshData path, which also runs the base refresh.
            if (this.info != (PlayerInfo)obj)
            {
                this.info = (PlayerInfo)obj;
                this.SetItemData();
            }
            else
            {
                this.RefreshData();
            }
        }
        public override void RefreshData()
        {
            if (FriendFindListItem.__Hotfix0_RefreshData != null)
            {
                FriendFindListItem.__Hotfix0_RefreshData.Invoke(this);
                return;
            }
            base.RefreshData();
            this.SetItemData();
        }
        public void SetItemData()
        {
            if (FriendFindListItem.__Hotfix0_SetItemData != null)
            {
                FriendFindListItem.__Hotfix0_SetItemData.Invoke(this);
                return;
            }
            this.icon.SetData(this.info);
            // The button is disabled for the player themself and for existing friends.
            // RequestButton repeats both checks before sending.
            this.butRequest.IsEnable = !(this.info.IsMyFriend || this.info.IsMe);
        }
        private void OnClick()
        {
            if (FriendFindListItem.__Hotfix0_OnClick != null)
            {
                FriendFindListItem.__Hotfix0_OnClick.Invoke(this);
                return;
            }
            UIInfo.ShowChatPlayerInfoDialog(this.info);
        }
        public void RequestButton()
        {
            if (FriendFindListItem.__Hotfix0_RequestButton != null)
            {
                FriendFindListItem.__Hotfix0_RequestButton.Invoke(this);
                return;
            }
            // Self and existing friends get a tip and no request. Because self is checked first, a
            // player who matches both is reported as self.
            if (this.info.IsMe)
            {
                DialogRootController.instance.ShowTipDialog("不能添加自己为好友");
            }
            else
            {
                if (this.info.IsMyFriend)
                {
                    DialogRootController.instance.ShowTipDialog("对方已在好友列表中");
                    return;
                }
                Client.Friend.RequestFriend(this.info, new Action<bool>(this.OnRequestFriendResult));
            }
        }
        private void OnRequestFriendResult(bool ret)
        {
            if (FriendFindListItem.__Hotfix0_OnRequestFriendResult != null)
            {
                FriendFindListItem.__Hotfix0_OnRequestFriendResult.Invoke(this, ret);
                return;
            }
            if (ret)
            {
                // The row refreshes before the tip is shown. A failed request shows nothing.
                this.RefreshData();
                DialogRootController.instance.ShowTipDialog("申请发送成功");
            }
        }
    }
}
