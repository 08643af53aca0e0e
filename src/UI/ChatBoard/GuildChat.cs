using GameClient;

namespace UI
{
    /// <summary>
    /// 公会聊天页（聊天界面的一个标签页）
    /// </summary>
    public class GuildChat : SessionChat
    {
        /// <summary>
        /// This is always the single guild session, and its messages arrive on Chat_OnGuildMsg.
        /// </summary>
        protected override ChatSession Session
        {
            get { return Client.Chat.GuildChat; }
        }

        protected override EventEnum MsgEvent
        {
            get { return EventEnum.Chat_OnGuildMsg; }
        }
    }
}
