using GameClient;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 玩家信息（排行、好友、公会成员的行打开）：头像、公会，与其私聊
    /// </summary>
    public class ChatPlayerInfoDialog : MonoBehaviour
    {
        public CommonPlayerIcon icon;
        public UILabel labGuild;

        void OnEnable()
        {
            PlayerInfo info = UIInfo.ShowChatPlayerInfo;
            if (info == null)
            {
                return;
            }
            icon.SetData(info);
            labGuild.text = info.Guild == null ? "未加入" + Client.Guild.GetFunc().DisplayName : info.Guild.Name;
        }

        /// <summary>
        /// 私聊：打开聊天界面的私聊页
        /// </summary>
        public void PersonalChatButton()
        {
            UIInfo.ShowChatWindowIndex = 2;
            UIInfo.IsAssignPersonalChat = true;
            MenuRootController.instance.ShowMenu(MenuType.Chat, false, 1);
        }
    }
}
