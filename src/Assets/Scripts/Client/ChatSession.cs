/*
 * One chat channel keeping at most 50 messages. SendMsg filters the text, sends it with the
 * channel's action and, on success, feeds the server's reply through OnMsg, the same entry point
 * used for received messages. OnMsg inserts the message, drops the oldest ones past the limit and
 * raises the channel event through OnNewMsg. GetLatestMsg reads back from the end of the list.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 聊天频道：按时间排序的最近消息
    /// </summary>
    public class ChatSession
    {
        /// <summary>
        /// 保留的消息条数
        /// </summary>
        public const int MaxMsgCount = 50;

        public LinkedList<ChatMsg> MsgList = new LinkedList<ChatMsg>();

        /// <summary>
        /// 发送消息的服务器接口（Chat.xxx）
        /// </summary>
        protected string sendAction;
        /// <summary>
        /// 收到消息时发出的事件
        /// </summary>
        protected EventEnum msgEvent;

        public ChatSession(string sendAction, EventEnum msgEvent)
        {
            this.sendAction = sendAction;
            this.msgEvent = msgEvent;
        }

        /// <summary>
        /// 发送消息，成功后消息加入列表
        /// </summary>
        public void SendMsg(string msg, Action<bool> onDone)
        {
            bool isFilter;
            msg = Client.Words.Filter(msg, out isFilter);
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Chat",
                A = sendAction,
                P = GetSendParams(msg),
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        OnMsg(pack.Msg[0].AsObject());
                    }
                }
            });
        }

        /// <summary>
        /// Override to send extra parameters; the base sends only the filtered text.
        /// </summary>
        protected virtual JArray GetSendParams(string msg)
        {
            return new JArray() { msg };
        }

        /// <summary>
        /// 收到消息：{Player, Msg, Time}
        /// </summary>
        public ChatMsg OnMsg(JObject json)
        {
            PlayerInfo player = new PlayerInfo();
            player.InitInfo(json["Player"].AsObject());
            ChatMsg msg = new ChatMsg(player, json);
            msg.InsertInto(MsgList);
            // Trimming starts at the front: with 50 stored, a new message removes the first node
            // and leaves 50. Each dropped message gets Delete.
            while (MsgList.Count > MaxMsgCount)
            {
                ChatMsg first = MsgList.First.Value;
                MsgList.RemoveFirst();
                first.Delete();
            }
            OnNewMsg(msg);
            return msg;
        }

        protected virtual void OnNewMsg(ChatMsg msg)
        {
            Client.EventMgr.SendEvent(msgEvent, msg);
        }

        /// <summary>
        /// 最新的count条消息，按时间先后
        /// </summary>
        public List<ChatMsg> GetLatestMsg(int count)
        {
            List<ChatMsg> list = new List<ChatMsg>();
            LinkedListNode<ChatMsg> node = MsgList.Last;
            while (node != null && list.Count < count)
            {
                // Inserting at index 0 while walking backward keeps the result in list order; a
                // count of 0 or less returns an empty list.
                list.Insert(0, node.Value);
                node = node.Previous;
            }
            return list;
        }

        public void Clear()
        {
            MsgList.Clear();
        }
    }
}
