/*
 * A chat session with a single player. It sends [that player's PlayerID, text] through
 * "SendPrivateMsg". When a message arrives from anyone other than the local player, it lights its
 * own notify mark, which is chained to the chat module's mark.
 */
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 私聊会话：与一名玩家的消息，收到对方消息时亮红点
    /// </summary>
    public class PrivateChatSession : ChatSession
    {
        public PlayerInfo Player;
        public NotifyMark NotifyMark = new NotifyMark();

        public PrivateChatSession(PlayerInfo player) : base("SendPrivateMsg", EventEnum.Chat_OnPrivateMsg)
        {
            Player = player;
            NotifyMark.SetParentNotify(Client.Chat.NotifyMark);
        }

        protected override JArray GetSendParams(string msg)
        {
            return new JArray() { Player.PlayerID, msg };
        }

        protected override void OnNewMsg(ChatMsg msg)
        {
            // Messages sent by the local player do not raise the unread mark.
            if (msg.Player.PlayerID != Client.Me.PlayerID)
            {
                NotifyMark.ChangeNotify(true);
            }
            // The event carries this session as its sender, so listeners can tell which
            // conversation got the message.
            Client.EventMgr.SendEvent(msgEvent, this, msg);
        }
    }
}
