/*
 * Keeps a red dot on this button matching the activity notify mark, and on click queries
 * activities before opening the announcement dialog. The handler is subscribed in OnEnable and
 * removed in OnDisable, so only a visible button reacts to mark changes.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class ShowAnnouncementButton : MonoBehaviour
    {
        public UISprite sprRedPoint;

        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public ShowAnnouncementButton()
        {
            if (ShowAnnouncementButton._c__Hotfix0_ctor != null)
            {
                ShowAnnouncementButton._c__Hotfix0_ctor.Invoke(this);
            }
        }
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable;
        void OnEnable()
        {
            if (__Hotfix0_OnEnable != null)
            {
                __Hotfix0_OnEnable.Invoke(this);
                return;
            }
            // Subscribing does not set the dot immediately; it keeps its previous state until the
            // mark next reports a change.
            Client.Activity.NormalNotifyMark.OnChange += SetRedPoint;
        }
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnDisable;
        void OnDisable()
        {
            if (__Hotfix0_OnDisable != null)
            {
                __Hotfix0_OnDisable.Invoke(this);
                return;
            }
            // Removing the same handler stops a hidden or destroyed button from receiving updates.
            Client.Activity.NormalNotifyMark.OnChange -= SetRedPoint;
        }
        private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_SetRedPoint;
        void SetRedPoint(bool isShow)
        {
            if (__Hotfix0_SetRedPoint != null)
            {
                __Hotfix0_SetRedPoint.Invoke(this, isShow);
                return;
            }
            sprRedPoint.gameObject.SetActive(isShow);
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnClick;
        void OnClick()
        {
            if (__Hotfix0_OnClick != null)
            {
                __Hotfix0_OnClick.Invoke(this);
                return;
            }
            // The dialog opens once the query returns, whether or not isSuccess is true.
            Client.Activity.QueryActivity((isSuccess) =>
                {
                    DialogRootController.instance.ShowDialog(DialogType.Announcement, false);
                });
        }
    }

}
