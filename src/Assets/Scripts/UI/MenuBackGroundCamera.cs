/*
 * Places the menu background camera at InitialPosX on start and hides or shows the HUD when blur
 * is toggled; BackGroundMovement scrolls only while its static instance exists.
 */
using UnityEngine;
using Game;

namespace UI
{
    public class MenuBackGroundCamera : MonoBehaviour
    {
        public static MenuBackGroundCamera instance;

        public float InitialPosX = 109;
        public bool isBlur = false;

        private void Awake()
        {
            instance = this;
        }

        void Start()
        {
            transform.SetPositionX(InitialPosX);
        }

        public void ShowBlur()
        {
            // Only a change of state touches the HUD.
            if (!isBlur)
                HUDRoot.instance.HideHUD();
            isBlur = true;
        }

        public void HideBlur()
        {
            if (isBlur)
                HUDRoot.instance.ShowHUD();
            isBlur = false;
        }
    }
}
