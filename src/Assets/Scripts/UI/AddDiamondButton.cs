/*
 * Shows or hides a red marker sprite whenever the gift-package notify mark changes, and opens the
 * diamond info view on click. The handler is attached only while the button is enabled.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class AddDiamondButton : MonoBehaviour
    {
        public UISprite sprRedPoint;

        public AddDiamondButton()
        {
        }

        private void OnEnable()
        {
            Client.GiftPackage.NotifyMark.OnChange += SetRedPoint;
        }

        private void OnDisable()
        {
            Client.GiftPackage.NotifyMark.OnChange -= SetRedPoint;
        }

        private void SetRedPoint(bool isShow)
        {
            // A missing sprite reference skips the update instead of throwing.
            if (sprRedPoint != null)
            {
                sprRedPoint.gameObject.SetActive(isShow);
            }
        }

        private void OnClick()
        {
            UIInfo.ShowDiamondInfo();
        }
    }
}
