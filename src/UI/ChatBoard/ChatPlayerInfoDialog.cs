using GameClient;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 玩家信息（排行、好友、公会成员的行打开）：头像、公会，与其私聊，删除好友或申请加为好友
    /// </summary>
    public class ChatPlayerInfoDialog : MonoBehaviour
    {
        public CommonPlayerIcon icon;
        public UILabel labGuild;
        public GameObject butDelete;
        public GameObject butAdd;

        /// <summary>
        /// The player is read from UIInfo.ShowChatPlayerInfo on each enable. With none set, the
        /// card keeps its previous contents.
        /// </summary>
        void OnEnable()
        {
            PlayerInfo info = UIInfo.ShowChatPlayerInfo;
            if (info == null)
            {
                return;
            }
            icon.SetData(info);
            // Without a guild, the label joins "未加入" with the guild function's display name.
            labGuild.text = info.Guild == null ? "未加入" + Client.Guild.GetFunc().DisplayName : info.Guild.Name;
            butDelete.SetActive(info.IsMyFriend);
            // Add is hidden for the player themself and for existing friends, so at most one of
            // Delete and Add shows.
            butAdd.SetActive(!info.IsMe && !info.IsMyFriend);
        }

        /// <summary>
        /// 私聊：打开聊天界面的私聊页
        /// </summary>
        public void PersonalChatButton()
        {
            // Tab 2 is the private chat page. The flag makes PersonalChat open a session with this
            // player.
            UIInfo.ShowChatWindowIndex = 2;
            UIInfo.IsAssignPersonalChat = true;
            MenuRootController.instance.ShowMenu(MenuType.Chat, false, 1);
        }

        /// <summary>
        /// 删除好友：确认后解除好友关系，卡片换成加好友
        /// </summary>
        public void DeleteFriendButton()
        {
            // The friend is looked up when the button is pressed and is held by the callbacks.
            FriendInfo friend = Client.Friend[UIInfo.ShowChatPlayerInfo.PlayerID];
            DialogRootController.instance.ShowDialog(DialogType.Notice, string.Format("确定删除好友“{0}”？", friend.Nickname), () =>
            {
                friend.Delete((ret) =>
                {
                    // The dialog closes whatever the result. On success, re-running OnEnable swaps
                    // Delete for Add.
                    DialogRootController.instance.CloseDialog();
                    if (ret)
                    {
                        OnEnable();
                    }
                });
            }, null, 2, "确 定", "取 消");
        }

        /// <summary>
        /// 加好友：发出好友申请
        /// </summary>
        public void AddFriendButton()
        {
            Client.Friend.RequestFriend(UIInfo.ShowChatPlayerInfo, (ret) =>
            {
                if (ret)
                {
                    butAdd.SetActive(false);
                    DialogRootController.instance.ShowTipDialog("申请发送成功");
                }
            });
        }
    }
}
