/*
 * One row of the mail list showing icon, title, sender, send date and a read or unread tag.
 * Clicking stores the mail in UIInfo.ShowMailData, where MailDialog reads it on enable. It then
 * fetches the content and opens the mail dialog only if that fetch succeeds.
 */
namespace UI
{
    using GameClient;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class MailListItem : BaseListItem
    {
        public UISprite sprItemIcon;
        public UISprite sprBackGround;
        public UILabel labMailName;
        public UILabel labAuthor;
        public UILabel labTime;
        public GameObject goReadTag;
        public GameObject goUnReadTag;
        private Mail data;

        private void OnClick()
        {
            // Set before the request so the mail dialog finds this mail when it opens.
            UIInfo.ShowMailData = this.data;
            this.data.GetContent(delegate (bool ret) {
                if (ret)
                {
                    // Refreshes the list before opening the dialog, then shows the Mail dialog.
                    MailListDialog.instance.UpdateMailInfo();
                    DialogRootController.instance.ShowDialog(DialogType.Mail, false);
                }
            });
        }

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // Reference comparison; a new or reused mail both end in SetItemData.
            if (this.data != ((Mail) obj))
            {
                this.data = (Mail) obj;
                this.SetItemData();
            }
            else
            {
                this.RefreshData();
            }
        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        public override void RefreshData()
        {
            base.RefreshData();
            this.SetItemData();
        }

        private void SetItemData()
        {
            this.sprItemIcon.atlas = UIData.GetUIAtlas(this.data.Icon.AtlasName);
            this.sprItemIcon.spriteName = this.data.Icon.SpriteName;
            this.labMailName.text = this.data.Title;
            this.labAuthor.text = "发件人：" + this.data.Sender;
            // Send time shown as year-month-day only, without the time of day.
            this.labTime.text = this.data.SendTime.ToString("yyyy-MM-dd");
            // Exactly one of the two tags is active, following IsRead.
            this.goReadTag.SetActive(this.data.IsRead);
            this.goUnReadTag.SetActive(!this.data.IsRead);
        }
    }
}
