/*
 * Keeps the Adventure menu button's toggle and size in step with the menu that MainNGUIController
 * reports as current. It checks once per frame, after updates, and a click opens the Adventure
 * menu through MenuRootController.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class AdventureButton : MonoBehaviour
    {
        UIToggle iToggle;

        Vector3 iScale = new Vector3(1.2f, 1.2f, 1.2f);

        void Start()
        {
            iToggle = GetComponent<UIToggle>();
        }

        void LateUpdate()
        {
            CheckScale(MenuType.Adventure);
        }

        /// <summary>
        /// Only one branch runs per call, so a change takes a few frames to settle. For example, if
        /// the Adventure menu opens while the toggle is off at scale 1, the toggle is switched on
        /// this frame and the scale becomes 1.2 on the next.
        /// </summary>
        void CheckScale(MenuType _type)
        {
            if (iToggle != null)
            {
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
                else if(iToggle.value && MainNGUIController.Instance.CurrentMenuType != _type)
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
            MenuRootController.instance.ShowMenu(MenuType.Adventure, true, 1);
        }    
    }
}
