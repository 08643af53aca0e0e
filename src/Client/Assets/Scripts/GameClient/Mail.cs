/*
 * Holds one mailbox entry built from a summary JSON object, with the body and attachments fetched
 * from the server only on demand through "Mail.GetMailDetail" and then cached in Content and
 * Attachment. Once content is loaded, GetAttachment asks the server for the attachments, applies
 * the returned amounts to Client.Bag and marks the mail read. A mail with no attachments is marked
 * read as soon as its content arrives. Either way it may remove itself from Client.Mailbox when
 * AutoDestroy is set, and it then calls Client.Mailbox.CheckNotify to recompute the unread mark.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    public class Mail
    {
        public int ID; // 编号
        public string Title;
        public string Sender; // 发件人
        public SpriteData Icon; // 邮件图标
        public DateTime SendTime; // 发件时间
        public DateTime ValidTime; // 有效时间
        public bool AutoDestroy; // 过期自动销毁

        /// <summary>
        /// Set true after attachments are claimed, or when content loads with no attachments;
        /// GetAttachment refuses to run once it is true.
        /// </summary>
        public bool IsRead;
        /// <summary>
        /// Null until OnGetContent succeeds; GetContent and GetAttachment both treat null as
        /// "details not loaded yet".
        /// </summary>
        public string Content;
        /// <summary>
        /// Stays null until content is loaded; GetAttachment checks Content first, so Count is not
        /// read while this is null.
        /// </summary>
        public List<ItemInfo> Attachment; // 附件列表

        public Mail(JObject json)
        {
            this.ID = json["ID"].AsInt();
            this.Title = json["Title"].AsString();
            this.Sender = json["Sender"].AsString();
            this.Icon = Client.Icon[json["IconID"].GetInt()];
            this.SendTime = json["SendTime"].AsLong().ToDateTime();
            this.ValidTime = json["ValidTime"].AsLong().ToDateTime();
            this.AutoDestroy = json["AutoDestroy"].AsBool();
            // IsRead is optional in the summary JSON and defaults to unread.
            this.IsRead = json["IsRead"].OptBool(false);
        }

        public void GetContent(Action<bool> onDone = null)
        {
            // Cached content answers immediately with success and sends no request.
            if (Content != null)
            {
                onDone?.Invoke(true);
            }
            else
            {
                // OnGetContent stores the reply, while the caller's callback is handed to the pack
                // as OnDone.
                WsClient.Ins.AddPack(new PackItem
                {
                    M = "Mail", A = "GetMailDetail", P = new JArray() { ID },
                    OnDone = onDone,
                    CallBack = OnGetContent
                });
            }
        }

        public void GetAttachment(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            // Returns (false, null) without a request when details are missing, there is nothing
            // attached, or the mail is already read.
            if (Content == null || Attachment.Count == 0 || IsRead)
            {
                onDone?.Invoke(false, null);
                return;
            }

            WsClient.Ins.AddPack(new PackItem
            {
                M = "Mail", A = "GetAttachment", P = new JArray() { ID },
                CallBack = (pack) =>
                {
                    List<RewardItemInfo> reward = null;
                    if (pack.Success)
                    {
                        reward = new List<RewardItemInfo>();
                        // The reward list is built from the locally cached attachments; the
                        // reply's Msg[0] only goes to the bag together with that list.
                        for (int i = 0; i < Attachment.Count; ++i)
                        {
                            reward.Add(new RewardItemInfo(Attachment[i]));
                        }

                        Client.Bag.ApplyItemAmount(pack.Msg[0].AsArray(), reward);

                        IsRead = true;
                        if (AutoDestroy)
                        {
                            Client.Mailbox.RemoveMail(ID);
                        }

                        Client.Mailbox.CheckNotify();
                    }

                    // Runs on failure too, with reward left null.
                    onDone?.Invoke(pack.Success, reward);
                }
            });
        }

        private void OnGetContent(PackItem pack)
        {
            if (pack.Success)
            {
                Content = pack.Msg[0].AsString();
                // Rebuilt on every successful load, so a repeated fetch does not duplicate
                // entries.
                Attachment = new List<ItemInfo>();
                JArray attachments = pack.Msg[1].GetArray();
                if (attachments != null)
                {
                    foreach (var attachment in attachments)
                    {
                        // Each attachment is a two-element array whose values go straight to the
                        // RewardItemInfo constructor.
                        RewardItemInfo reward = new RewardItemInfo(attachment[0].AsInt(), attachment[1].AsInt());
                        Attachment.Add(reward);
                    }
                }

                // A mail with nothing to claim counts as read as soon as its content has been
                // seen.
                if (Attachment.Count == 0)
                {
                    IsRead = true;
                    if (AutoDestroy)
                    {
                        Client.Mailbox.RemoveMail(ID);
                    }

                    Client.Mailbox.CheckNotify();
                }
            }
        }
    }
}
