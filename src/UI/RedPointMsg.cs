/*
 * Shows or hides a red dot, drawn as an NGUI sprite, a SpriteRenderer or both, according to a
 * client notify mark chosen by the menu and dialog fields. On enable it subscribes IsRedPointShow
 * to the OnChange event of the matching mark, and on disable it removes the same handlers. The dot
 * only changes when such an event fires. Both fields are checked, so a menu and a dialog can each
 * add a subscription.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class RedPointMsg : MonoBehaviour
    {

        public UISprite sprRedPoint;//红点
        public SpriteRenderer srPoint;//3d红点
        /// <summary>
        /// menu and dialog select which module's mark to follow; None, or a value not listed in the
        /// switches, adds nothing.
        /// </summary>
        public MenuType menu;
        public DialogType dialog;
        public ListItemName listItem;

        public void OnEnable()
        {          
            // Invoke with zero delay runs CheckRedPoint through Unity's invoke scheduling rather
            // than inside OnEnable itself.
            Invoke("CheckRedPoint", 0f);
        }
        /// <summary>
        /// 检测是否显示红点
        /// </summary>
        void CheckRedPoint()
        {
            // Without an initialized client nothing is subscribed, and the dot keeps whatever
            // state it already had.
            if (Client.Ins == null)
                return;
            if (Client.Ins.Inited == false)
                return;

            switch (menu)
            {
                case MenuType.None:
                    break;
                case MenuType.HeroList:
                    // Each case adds IsRedPointShow to the OnChange event of exactly one mark.
                    Client.Hero.NotifyMark.OnChange += IsRedPointShow;
                    break;
                case MenuType.NormalStore:
                    // The normal shop may not exist; then this dot follows nothing for that menu.
                    ShopInfo shop = Client.Shop.GetShop(ShopType.Normal);
                    if(shop!=null)
                        shop.NotifyMark.OnChange += IsRedPointShow;
                    break;
                case MenuType.Altar:
                    Client.Altar.NotifyMark.OnChange += IsRedPointShow;
                    break;
                case MenuType.SignIn:
                    Client.SignIn.NotifyMark.OnChange += IsRedPointShow;
                    break;
                case MenuType.Task:
                    Client.Task.TaskNotifyMark.OnChange += IsRedPointShow;
                    break;
                case MenuType.DailyTask:
                    Client.Task.DailyTaskNotifyMark.OnChange += IsRedPointShow;
                    break;
                case MenuType.MailList:
                    Client.Mailbox.NotifyMark.OnChange += IsRedPointShow;
                    break;
                case MenuType.Friend:
                    Client.Friend.NotifyMark.OnChange += IsRedPointShow;
                    break;
                case MenuType.Guild:
                    Client.Guild.NotifyMark.OnChange += IsRedPointShow;
                    break;
                case MenuType.Mercenary:
                    Client.Mercenary.NotifyMark.OnChange += IsRedPointShow;
                    break;
                default:
                    break;
            }
            // Checked independently of menu; setting both menu and dialog to MailList, for
            // example, adds the handler to the mailbox mark twice.
            switch (dialog)
            {
                case DialogType.None:
                    break;
                case DialogType.MailList:
                    Client.Mailbox.NotifyMark.OnChange += IsRedPointShow;
                    break;
                case DialogType.SignIn:
                    Client.SignIn.NotifyMark.OnChange += IsRedPointShow;
                    break;
                case DialogType.Announcement:
                    Client.Activity.NormalNotifyMark.OnChange += IsRedPointShow;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Mirrors CheckRedPoint case for case, removing with -= the handlers that it adds, behind
        /// the same client checks.
        /// </summary>
        void OnDisable()
        {
            if (Client.Ins == null)
                return;
            if (Client.Ins.Inited == false)
                return;

            switch (menu)
            {
                case MenuType.None:
                    break;
                case MenuType.HeroList:
                    Client.Hero.NotifyMark.OnChange -= IsRedPointShow;
                    break;
                case MenuType.NormalStore:
                    // The shop is looked up again here; if it is null, nothing is removed.
                    ShopInfo shop = Client.Shop.GetShop(ShopType.Normal);
                    if (shop != null)
                        shop.NotifyMark.OnChange -= IsRedPointShow;
                    break;
                case MenuType.Altar:
                    Client.Altar.NotifyMark.OnChange -= IsRedPointShow;
                    break;
                case MenuType.SignIn:
                    Client.SignIn.NotifyMark.OnChange -= IsRedPointShow;
                    break;
                case MenuType.Task:
                    Client.Task.TaskNotifyMark.OnChange -= IsRedPointShow;
                    break;
                case MenuType.DailyTask:
                    Client.Task.DailyTaskNotifyMark.OnChange -= IsRedPointShow;
                    break;
                case MenuType.MailList:
                    Client.Mailbox.NotifyMark.OnChange -= IsRedPointShow;
                    break;
                case MenuType.Friend:
                    Client.Friend.NotifyMark.OnChange -= IsRedPointShow;
                    break;
                case MenuType.Guild:
                    Client.Guild.NotifyMark.OnChange -= IsRedPointShow;
                    break;
                case MenuType.Mercenary:
                    Client.Mercenary.NotifyMark.OnChange -= IsRedPointShow;
                    break;
                default:
                    break;
            }
            switch (dialog)
            {
                case DialogType.None:
                    break;
                case DialogType.MailList:
                    Client.Mailbox.NotifyMark.OnChange -= IsRedPointShow;
                    break;
                case DialogType.SignIn:
                    Client.SignIn.NotifyMark.OnChange -= IsRedPointShow;
                    break;
                case DialogType.Announcement:
                    Client.Activity.NormalNotifyMark.OnChange -= IsRedPointShow;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Event handler: true shows the dot and false hides it, through sprite alpha 1 or 0 and
        /// through white or fully transparent Color.clear on the SpriteRenderer. A null field is
        /// skipped, so an object can set only one of the two.
        /// </summary>
        public void IsRedPointShow(bool _isShow)
        {
            if (sprRedPoint != null)
            {
                if (_isShow)
                    sprRedPoint.alpha = 1;
                else
                    sprRedPoint.alpha = 0;
            }
            if (srPoint != null)
            {
                if (_isShow)
                    srPoint.color = Color.white;
                else
                    srPoint.color = Color.clear;
            }
        }
    } 
}
