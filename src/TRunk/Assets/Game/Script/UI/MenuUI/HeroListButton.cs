/*
 * Drives a menu tab button for the hero list. A red point follows the hero module's notify mark
 * through an event, and every LateUpdate the button keeps its toggle state and its size in step
 * with the menu that is currently open.
 */
using UnityEngine;

namespace UI
{
    public class HeroListButton : MonoBehaviour
    {
        private UIToggle iToggle;
        /// <summary>
        /// Scale used while the toggle is on; 1 is used while it is off.
        /// </summary>
        private Vector3 iScale = new Vector3(1.2f, 1.2f ,1.2f);

        public GameObject redPoint;

        /// <summary>
        /// Menu opened on click and compared with the current menu to decide whether the toggle
        /// should be on.
        /// </summary>
        public MenuType menuType = MenuType.HeroList;

        void OnEnable()
        {
            // The handler is added on enable and removed on disable. The object therefore only
            // reacts while it is active and is never subscribed twice after being re-enabled.
            GameClient.Client.Hero.NotifyMark.OnChange += IsRedPointShow;
        }

        void OnDisable()
        {
            GameClient.Client.Hero.NotifyMark.OnChange -= IsRedPointShow;
        }

        public void IsRedPointShow(bool _isShow)
        {
            redPoint.SetActive(_isShow);
        }

        // Use this for initialization
        void Start()
        {
            iToggle = GetComponent<UIToggle>();
        }

        void LateUpdate()
        {
            CheckScale(menuType);
        }

        /// <summary>
        /// Only the first matching branch runs in each frame, so fixing the scale comes before
        /// syncing the toggle. For example, if the toggle is on but another menu is open at scale
        /// 1: frame one sets scale 1.2, frame two turns the toggle off, and frame three sets scale
        /// back to 1.
        /// </summary>
        void CheckScale(MenuType _type)
        {
            if (iToggle != null)
            {
                if (iToggle.value && transform.localScale != iScale)
                {
                    transform.localScale = iScale;
                }else if(!iToggle.value && transform.localScale != Vector3.one)
                {
                    transform.localScale = Vector3.one;
                }else if(!iToggle.value && MainNGUIController.Instance.CurrentMenuType == _type)
                {
                    iToggle.value = true;
                }else if(iToggle.value && MainNGUIController.Instance.CurrentMenuType != _type)
                {
                    iToggle.value = false;
                }
            }
            else
            {
                // If the toggle was not found in Start, the lookup is tried again every frame
                // until one exists.
                iToggle = GetComponent<UIToggle>();
            }
        }

        void OnClick()
        {
            // The hero class filter is reset to 0 before the hero list is requested.
            UIInfo.ShowHeroClass = 0;
            MenuRootController.instance.ShowMenu(menuType, true);
        }
    }

}
