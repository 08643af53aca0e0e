/*
 * Abstract chat page that mirrors one session's messages into pooled ChatItem rows under a table
 * and sends typed text through that session. Subclasses supply the session, which may be null, and
 * the event raised when it receives a message. While the component is enabled, each such event
 * rebuilds the rows through SetData. Enabling also rebuilds them once, so messages that arrived
 * while the page was disabled still show.
 */
using GameClient;
using System.Collections.Generic;

namespace UI
{
    /// <summary>
    /// 一个会话的聊天页（公会、私聊）：会话的消息列表与发送
    /// </summary>
    public abstract class SessionChat : ChatBase
    {
        public UITable table;
        public UIInput inputChat;

        /// <summary>
        /// Rows are reused across rebuilds: the pool only grows, and rows it does not need are
        /// hidden rather than destroyed.
        /// </summary>
        private List<ChatItem> itemList = new List<ChatItem>();

        /// <summary>
        /// 显示的会话，没有时为null
        /// </summary>
        protected abstract ChatSession Session { get; }

        /// <summary>
        /// 会话收到消息时的事件
        /// </summary>
        protected abstract EventEnum MsgEvent { get; }

        private void OnEnable()
        {
            SetData();
            // This listener is paired with the removal in OnDisable, so a disabled page holds no
            // listener; OnMsg ignores the event's arguments and rebuilds everything.
            Client.EventMgr.AddListener(MsgEvent, OnMsg);
        }

        private void OnDisable()
        {
            Client.EventMgr.RemoveListener(MsgEvent, OnMsg);
        }

        public override void SendMsg(string msg)
        {
            if (Session == null)
            {
                DialogRootController.instance.ShowTipDialog("请选择聊天对象");
            }
            else if (string.IsNullOrEmpty(msg))
            {
                DialogRootController.instance.ShowTipDialog("请输入内容");
            }
            else
            {
                // The input is cleared only when the callback reports success, so a failed send
                // keeps the typed text for another try.
                Session.SendMsg(msg, (ret) =>
                {
                    if (ret)
                    {
                        inputChat.value = string.Empty;
                    }
                    else
                    {
                        DialogRootController.instance.ShowTipDialog("消息发送失败");
                    }
                });
            }
        }

        /// <summary>
        /// 每条消息一行，多出的行隐藏
        /// </summary>
        protected virtual void SetData()
        {
            int index = 0;
            if (Session != null)
            {
                foreach (var msg in Session.MsgList)
                {
                    // A row is loaded only when the pool runs out. For example, 5 messages with 3
                    // pooled rows load 2 new rows; 2 messages with 3 pooled rows leave 1 row for
                    // the loop below to hide.
                    if (index == itemList.Count)
                    {
                        var go = MainNGUIController.Instance.LoadMenuAsGameObject(table.transform, ListItemName.ChatItem.ToString());
                        itemList.Add(go.GetComponent<ChatItem>());
                    }
                    itemList[index].gameObject.SetActive(true);
                    itemList[index].SetData(msg);
                    index++;
                }
            }
            for (int i = index; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
            // The table is asked to lay its rows out again, because rows may have been added,
            // hidden or given new text.
            table.repositionNow = true;
        }

        private void OnMsg(EventEnum e, params object[] obj)
        {
            SetData();
        }
    }
}
