using GameClient;

namespace UI
{
    /// <summary>
    /// 私聊页（聊天界面的一个标签页）：指定了私聊对象时（玩家信息的私聊）与其私聊，否则是最近的私聊
    /// </summary>
    public class PersonalChat : SessionChat
    {
        public UILabel labPlayer;

        private PrivateChatSession session;

        protected override ChatSession Session
        {
            get
            {
                // With no chosen session, the last entry of PrivateChats is used. It stays null
                // while there are none.
                if (session == null && Client.Chat.PrivateChats.Count > 0)
                {
                    session = Client.Chat.PrivateChats[Client.Chat.PrivateChats.Count - 1];
                }
                return session;
            }
        }

        protected override EventEnum MsgEvent
        {
            get { return EventEnum.Chat_OnPrivateMsg; }
        }

        protected override void SetData()
        {
            if (UIInfo.IsAssignPersonalChat && UIInfo.ShowChatPlayerInfo != null)
            {
                // The assigned player's session is set before base.SetData so that the list shows
                // it.
                session = Client.Chat.GetPrivateChat(UIInfo.ShowChatPlayerInfo);
            }
            base.SetData();
            labPlayer.text = Session == null ? string.Empty : session.Player.Nickname;
            if (session != null)
            {
                // Viewing the session clears its notify mark.
                session.NotifyMark.ChangeNotify(false);
            }
        }
    }
}
