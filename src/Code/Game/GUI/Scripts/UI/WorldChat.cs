/*
 * Shows public chat messages as pooled ChatItem rows in an NGUI table. OnEnable rebuilds the rows
 * from the stored messages and starts listening for new ones. OnDisable moves every row to the
 * pool and stops listening. After each change, CheckMsgList repositions the table and sets the
 * scroll bar.
 */
using GameClient;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class WorldChat : ChatBase
    {
        public UITable table;
        public UIScrollBar bar;
        public UIInput inputChat;

        /// <summary>
        /// itemList holds the shown rows in display order, and disableList holds rows kept for
        /// reuse.
        /// </summary>
        private List<ChatItem> itemList;
        private List<ChatItem> disableList;

        public WorldChat()
        {
            itemList = new List<ChatItem>();
            disableList = new List<ChatItem>();
        }

        private void OnEnable()
        {
            SetData();

            Client.EventMgr.AddListener(EventEnum.Chat_OnPublicMsg, OnMsg);
        }

        private void OnDisable()
        {
            // Rows are pooled here without being deactivated, so AddMsgItem activates a reused row
            // only if it is inactive.
            disableList.AddRange(itemList.ToArray());
            itemList.Clear();

            Client.EventMgr.RemoveListener(EventEnum.Chat_OnPublicMsg, OnMsg);
        }

        private void SetData()
        {
            LinkedList<ChatMsg> msgs = Client.Chat.PublicChat.MsgList;
            int index = 0;
            ChatItem item = null;
            foreach (var msg in msgs)
            {
                item = AddMsgItem();
                
                item.SetData(msg);
                // The sibling index follows the order of MsgList, so the table lays out rows in
                // that order.
                item.transform.SetSiblingIndex(index);
                index++;
            }
            
            if (index < itemList.Count)
            {
                for (int i = index; i < itemList.Count; i++)
                {
                    itemList[i].gameObject.SetActive(false);
                    disableList.Add(itemList[i]);
                }

                itemList.RemoveRange(index, itemList.Count - index - 1);
            }

            StartCoroutine(CheckMsgList());
        }

        public override SystemFunc GetSystemFunc()
        {
            return Client.Chat.GetWorldChatFunc();
        }

        /// <summary>
        /// Empty input shows a tip dialog instead of sending. On a successful send the input is
        /// cleared, and on failure a tip dialog is shown.
        /// </summary>
        public override void SendMsg(string msg)
        {
            if (string.IsNullOrEmpty(msg))
            {
                DialogRootController.instance.ShowTipDialog("请输入内容");
            }
            else
            {
                Client.Chat.PublicChat.SendMsg(msg, (ret)=>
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
        /// Other events are ignored, and a public message appends the newest message as a row.
        /// </summary>
        private void OnMsg(EventEnum e, params object[] obj)
        {
            if (e == EventEnum.Chat_OnPublicMsg)
            {
                AddNewMsg();
            }
        }

        private void AddNewMsg()
        {
            // 取最新这条消息
            ChatMsg msg = Client.Chat.PublicChat.GetLatestMsg(1)[0];
            ChatItem item = AddMsgItem();

            // 放到最后显示
            item.SetData(msg);
            item.transform.SetSiblingIndex(itemList.Count);

            // 每一条都刷新
            foreach (var i in itemList)
            {
                i.RefreshData();
            }

            StartCoroutine(CheckMsgList());
        }

        /// <summary>
        /// Reuses the first pooled row or loads a new ChatItem under the table, then appends it and
        /// activates it. If rows then outnumber the stored messages, the oldest row is hidden and
        /// pooled. For example, with 50 stored messages, a 51st row evicts row 0.
        /// </summary>
        private ChatItem AddMsgItem()
        {
            ChatItem item = null;
            if (disableList.Count > 0)
            {
                item = disableList[0];
                disableList.Remove(item);
            }
            else
            {
                var go = MainNGUIController.Instance.
                    LoadMenuAsGameObject(table.transform, ListItemName.ChatItem.ToString());
                item = go.GetComponent<ChatItem>();
            }

            itemList.Add(item);
            if (!item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
            }

            if (itemList.Count > Client.Chat.PublicChat.MsgList.Count)
            {
                itemList[0].gameObject.SetActive(false);
                disableList.Add(itemList[0]);

                itemList.RemoveAt(0);
            }

            return item;
        }

        /// <summary>
        /// Waits 0.05 s so the table can reposition before barSize is read. A barSize above 0.95
        /// means the content almost fits and the bar goes to 0, otherwise it is set to 1.
        /// </summary>
        IEnumerator CheckMsgList()
        {
            table.repositionNow = true;
            yield return new WaitForSeconds(0.05f);

            if (bar.barSize > 0.95f)
                bar.value = 0;
            else
                bar.value = 1f;
        }
    }
}
