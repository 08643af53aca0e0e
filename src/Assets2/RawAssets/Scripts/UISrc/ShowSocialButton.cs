/*
 * Shows the social entry button only if the social feature is unlocked at Awake. While enabled, it
 * mirrors the social notify mark onto a red dot. A click opens the social dialog, or shows a tip
 * with the feature's description if the feature is still locked.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class ShowSocialButton : MonoBehaviour 
    {
        public UISprite sprRedPoint;

        void Awake()
        {
            this.gameObject.SetActive(Client.Social.GetFunc().Unlocked);
        }

        void OnEnable()
        {
            Client.Social.NotifyMark.OnChange += SetRedPoint;
        }

        void OnDisable()
        {
            Client.Social.NotifyMark.OnChange -= SetRedPoint;
        }

        void SetRedPoint(bool isShow)
        {
            sprRedPoint.gameObject.SetActive(isShow);
        }

        void OnClick()
        {
            if (Client.Social.GetFunc().Unlocked)
            {
                SocialDialog.Show();
                return;
            }

            DialogRootController.instance.ShowTipDialog(Client.Social.GetFunc().Description);
        }

    }
}
