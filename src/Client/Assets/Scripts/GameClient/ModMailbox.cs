/*
 * Keeps the client's mails in a dictionary keyed by mail ID, together with the notify mark that
 * flags unread mail. FetchMailList replaces the whole set with the server's list and recomputes
 * the mark. CheckNewMail only asks whether new mail exists and sets the mark without loading any
 * mails. The "Mail.OnNewMail" push, registered in InitInfo, shows a tip and raises the mark. Mail
 * objects call back into RemoveMail and CheckNotify after they are read. InitData links the mark
 * under the toolbar mark, and ResetData swaps in a fresh mark that stays unlinked until InitData
 * runs again.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class ModMailbox : ClientModule
    {
        public NotifyMark NotifyMark;
        /// <summary>
        /// Filled only by OnFetchMailList and shrunk by RemoveMail or ResetInfo.
        /// </summary>
        protected Dictionary<int, Mail> mailList;

        public ModMailbox()
        {
            NotifyMark = new NotifyMark();
            mailList = new Dictionary<int, Mail>();
        }

        public override void InitInfo(JObject json)
        {
            WsClient.Ins.RegisterRPC("Mail.OnNewMail", OnNewMail);
        }

        public void CheckNewMail(Action<bool, bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Mail",
                A = "CheckNewMail",
                NotShowWaiting = true,
                CallBack = (pack) =>
                {
                    bool hasNewMail = false;
                    if (pack.Success)
                    {
                        // The mark changes only on success; on failure the callback reports false
                        // for new mail.
                        hasNewMail = pack.Msg[0].AsBool();
                        NotifyMark.ChangeNotify(hasNewMail);
                    }

                    onDone?.Invoke(pack.Success, hasNewMail);
                }
            });
        }

        public void FetchMailList(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Mail",
                A = "FetchMailList",
                OnDone = onDone,
                CallBack = OnFetchMailList
            });
        }

        public List<Mail> GetMailList()
        {
            // Returns unread mails first and read mails after, each group newest first by
            // SendTime. For example, unread mails sent at 10:00 and 12:00 and a read one sent at
            // 11:00 come out in the order 12:00, 10:00, 11:00.
            List<Mail> list = new List<Mail>(mailList.Values);
            List<Mail> notRead = list.FindAll((el) => { return !el.IsRead; });
            List<Mail> isRead = list.FindAll((el) => { return el.IsRead; });

            notRead.Sort((lhs, rhs) => { return lhs == rhs ? 0 : (lhs.SendTime > rhs.SendTime ? -1 : 1); });
            isRead.Sort((lhs, rhs) => { return lhs == rhs ? 0 : (lhs.SendTime > rhs.SendTime ? -1 : 1); });

            list.Clear();
            list.AddRange(notRead);
            list.AddRange(isRead);

            return list;
        }

        public void GetAllAttachment(Action<bool> onDone = null)
        {
        }

        public void RemoveMail(int mailID)
        {
            // Removing an unknown ID leaves the dictionary unchanged.
            mailList.Remove(mailID);
        }

        public override void InitData(DbAccess db)
        {
            NotifyMark.SetParentNotify(Client.System.NotifyMarkToolBar);
        }

        public override void ResetData()
        {
            // The old mark is dropped; the new one has no parent until InitData links it.
            NotifyMark = new NotifyMark();
        }

        public override void ResetInfo()
        {
            // Only the mail set is cleared; the notify mark keeps its state.
            mailList.Clear();
        }

        public void CheckNotify()
        {
            // Any single unread mail turns the mark on and stops the scan; an empty set turns it
            // off.
            foreach (var mail in mailList.Values)
            {
                if (!mail.IsRead)
                {
                    NotifyMark.ChangeNotify(true);
                    return;
                }
            }

            NotifyMark.ChangeNotify(false);
        }

        private void OnNewMail(JArray args)
        {
            UI.DialogRootController.instance.ShowTipDialog("收到新的邮件，请注意查收");
            // The pushed mail is not added to the set; it appears only after the next
            // FetchMailList.
            NotifyMark.ChangeNotify(true);
        }

        private void OnFetchMailList(PackItem pack)
        {
            if (pack.Success)
            {
                // Cleared only on success, so a failed fetch keeps the previous list.
                mailList.Clear();
                foreach (var mailJson in pack.Msg[0].AsArray())
                {
                    Mail mail = new Mail(mailJson.AsObject());
                    // Keys come from the mail IDs; a repeated ID within one reply would make
                    // Dictionary.Add throw.
                    mailList.Add(mail.ID, mail);
                }

                CheckNotify();
            }
        }
    }
}
