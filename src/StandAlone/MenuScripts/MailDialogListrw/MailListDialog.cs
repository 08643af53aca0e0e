/*
 * Mail list screen. Each time it is enabled, it asks the mailbox to fetch mail and, on success,
 * rebuilds the scroll list from the mailbox. UpdateMailInfo is public so the mail dialog and list
 * rows can refresh it after reading or claiming.
 */
namespace UI
{
    using GameClient;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class MailListDialog : MonoBehaviour
    {
        public static MailListDialog instance;
        public UI.AdvenceListContent scrollContent;
        public UILabel labNoMail;

        private void Awake()
        {
            instance = this;
        }

        private void OnDisable()
        {
        }

        private void OnEnable()
        {
            // The list is redrawn only when the fetch succeeds; a failure leaves what was shown
            // before.
            Client.Mailbox.FetchMailList(delegate (bool ret) {
                if (ret)
                {
                    this.UpdateMailInfo();
                }
            });
        }

        public void UpdateMailInfo()
        {
            List<Mail> mailList = Client.Mailbox.GetMailList();
            // Copied into an object list for setData. The "no mail" label is shown through alpha,
            // only when the list is empty.
            List<object> datas = new List<object>();
            int i = 0;
            int count = mailList.Count;
            while (i < count)
            {
                datas.Add(mailList[i]);
                i++;
            }
            this.scrollContent.setData(datas);
            if (mailList.Count > 0)
            {
                this.labNoMail.alpha = 0f;
            }
            else
            {
                this.labNoMail.alpha = 1f;
            }
        }
    }
}
