/*
 * Keeps the package tab's UIToggle and scale in step with the controller's current menu. On click,
 * it clears the item filters and opens the package menu.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class PackageButton : MonoBehaviour
    {
        private UIToggle iToggle;
        //确认选中时的大小
        private Vector3 iScale = new Vector3(1.2f,1.2f,1.2f);

        public MenuType menuType = MenuType.Package;


        void Start()
        {
            iToggle = GetComponent<UIToggle>();
        }

        void LateUpdate()
        {
            CheckScale(menuType);

        }
        /// <summary>
        /// 检查watch scale
        /// </summary>
        /// <param name="_type">Menu type.</param>
        private void CheckScale(MenuType _type)
        {
            // The toggle is fetched again while it is missing, so the checks wait until it exists.
            if (iToggle != null)
            {
                // Only one branch runs per frame. The scale is corrected first, and the toggle is
                // synced to the current menu only once the scale already matches, so a change can
                // take two frames.
                if (iToggle.value && transform.localScale != iScale)
                {
                    transform.localScale = iScale;

                }
                else if (!iToggle.value && transform.localScale != Vector3.one)
                {
                    transform.localScale = Vector3.one;

                }
                else if (!iToggle.value && MainNGUIController.Instance.CurrentMenuType == _type)
                {
                    iToggle.value = true;
                }
                else if (iToggle.value && MainNGUIController.Instance.CurrentMenuType != _type)
                {
                    iToggle.value = false;
                }
            }
            else
            {
                iToggle = GetComponent<UIToggle>();
            }
        }

        void OnClick()
        {
            // Resets the shown item class and the selected item before opening the menu.
            UIInfo.ShowItemClass = GameClient.ItemClass.All;
            UIInfo.ShowItemInfo = null;
            MenuRootController.instance.ShowMenu(menuType, true, 1);
        }
    }
}
