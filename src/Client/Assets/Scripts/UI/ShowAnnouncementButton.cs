using UnityEngine;
using GameClient;

namespace UI
{
    public class ShowAnnouncementButton : MonoBehaviour
    {
        public UISprite sprRedPoint;

        private static XLua.__Gen_Hotfix_Delegate0 _c__Hitfix0_ctor;
        public ShowAnnouncementButton()
        {
            if (ShowAnnouncementButton._c__Hitfix0_ctor != null)
            {
                ShowAnnouncementButton._c__Hitfix0_ctor.Invoke(this);
            }
        }
        private static XLua.__Gen_Hotfix_Delegate0 __Hitfix0_OnEnable;
        void OnEnable()
        {
            if (__Hitfix0_OnEnable != null)
            {
                __Hitfix0_OnEnable.Invoke(this);
                return;
            }
            Client.Activity.NormalNotifyMark.OnChange += SetRedPoint;
        }
        private static XLua.__Gen_Hotfix_Delegate0 __Hitfix0_OnDisable;
        void OnDisable()
        {
            if (__Hitfix0_OnDisable != null)
            {
                __Hitfix0_OnDisable.Invoke(this);
                return;
            }
            Client.Activity.NormalNotifyMark.OnChange -= SetRedPoint;
        }
        private static XLua.__Gen_Hotfix_Delegate66 __Hitfix0_SetRedPoint;
        void SetRedPoint(bool isShow)
        {
            if (__Hitfix0_SetRedPoint != null)
            {
                __Hitfix0_SetRedPoint.Invoke(this, isShow);
                return;
            }
            sprRedPoint.gameObject.SetActive(isShow);
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hitfix0_OnClick;
        void OnClick()
        {
            if (__Hitfix0_OnClick != null)
            {
                __Hitfix0_OnClick.Invoke(this);
                return;
            }
            Client.Activity.QueryActivity((isSuccess) =>
                {
                    DialogRootController.instance.ShowDialog(DialogType.Announcement, false);
                });
        }
    }

}
