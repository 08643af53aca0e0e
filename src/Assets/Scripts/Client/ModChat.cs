/*
 * Keeps the client's chat state: one world channel, one guild channel and a list of private
 * sessions, one per other player. InitData registers three server push handlers that route each
 * incoming message to the matching session, and ResetData removes them again. A private message is
 * routed by the sender's PlayerID, and a session is created the first time that player writes.
 * ResetInfo empties every channel, drops all private sessions after detaching their notify marks
 * from this module's NotifyMark, and then resets that mark.
 */
using System.Collections.Generic;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 聊天：世界、公会和私聊频道
    /// </summary>
    public class ModChat : ClientModule
    {
        /// <summary>
        /// 通知（未读私聊）
        /// </summary>
        public NotifyMark NotifyMark = new NotifyMark();
        /// <summary>
        /// 世界频道
        /// </summary>
        public ChatSession PublicChat = new ChatSession("SendPublicMsg", EventEnum.Chat_OnPublicMsg);
        /// <summary>
        /// 公会频道
        /// </summary>
        public ChatSession GuildChat = new ChatSession("SendGuildMsg", EventEnum.Chat_OnGuildMsg);
        /// <summary>
        /// 私聊会话
        /// </summary>
        public List<PrivateChatSession> PrivateChats = new List<PrivateChatSession>();

        /// <summary>
        /// 功能
        /// </summary>
        public SystemFunc GetFunc()
        {
            return Client.FuncMgr.GetFunc("Chat");
        }

        /// <summary>
        /// 世界频道功能
        /// </summary>
        public SystemFunc GetWorldChatFunc()
        {
            return Client.FuncMgr.GetFunc("Chat.World");
        }

        /// <summary>
        /// 与某玩家的私聊会话，没有则新建
        /// </summary>
        public PrivateChatSession GetPrivateChat(PlayerInfo player)
        {
            // Linear search by PlayerID. A session is added only when no match exists, so each
            // player has at most one session.
            foreach (var session in PrivateChats)
            {
                if (session.Player.PlayerID == player.PlayerID)
                {
                    return session;
                }
            }
            // The session's constructor chains its own NotifyMark to Client.Chat.NotifyMark, so
            // its unread state feeds the module-wide mark.
            PrivateChatSession newSession = new PrivateChatSession(player);
            PrivateChats.Add(newSession);
            return newSession;
        }

        public override void InitData(DbAccess db)
        {
            WsClient.Ins.RegisterRPC("Chat.OnPublicMsg", OnPublicMsg);
            WsClient.Ins.RegisterRPC("Chat.OnGuildMsg", OnGuildMsg);
            WsClient.Ins.RegisterRPC("Chat.OnPrivateMsg", OnPrivateMsg);
        }

        public override void ResetData()
        {
            WsClient.Ins.RemoveRPC("Chat.OnPublicMsg");
            WsClient.Ins.RemoveRPC("Chat.OnGuildMsg");
            WsClient.Ins.RemoveRPC("Chat.OnPrivateMsg");
        }

        public override void ResetInfo()
        {
            PublicChat.Clear();
            GuildChat.Clear();
            foreach (var session in PrivateChats)
            {
                // Detach first, so sessions that are about to be dropped no longer feed the
                // module's unread mark.
                session.NotifyMark.SetParentNotify(null);
            }
            PrivateChats.Clear();
            NotifyMark.Reset();
        }

        private void OnPublicMsg(JArray args)
        {
            // Only the first argument of the push is read, and it is treated as a JSON object
            // holding the message.
            PublicChat.OnMsg(args[0].AsObject());
        }

        private void OnGuildMsg(JArray args)
        {
            GuildChat.OnMsg(args[0].AsObject());
        }

        private void OnPrivateMsg(JArray args)
        {
            JObject json = args[0].AsObject();
            PlayerInfo player = new PlayerInfo();
            // A fresh PlayerInfo is built from the message's "Player" object. It is used to find
            // the session by ID, and it becomes the session's Player only when no session exists
            // yet.
            player.InitInfo(json["Player"].AsObject());
            GetPrivateChat(player).OnMsg(json);
        }
    }
}
