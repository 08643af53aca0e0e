/*
 * A Trials menu button that always looks unavailable. Each enable tints its icon with grayColor
 * (0.2 gray), and a click only shows a fixed tip. Its toggle and scale still follow the Trials
 * menu, checked once per frame.
 */
using UnityEngine;
using UI;
using GameClient;

namespace UI
{
    public class TrialsButton : MonoBehaviour
    {

        UIToggle iToggle;

        Vector3 iScale = new Vector3(1.2f, 1.2f, 1.2f);

        public UISprite sprIcon;

        Color grayColor = new Color(0.2f, 0.2f, 0.2f);

        void OnEnable()
        {
            SetButtonEnable(false);
        }

        void SetButtonEnable(bool _enable)
        {
            if (_enable)
            {
                sprIcon.color = Color.white;
            }
            else
            {
                sprIcon.color = grayColor;
            }
        }

        void Start()
        {
            iToggle = GetComponent<UIToggle>();
        }

        void LateUpdate()
        {
            CheckScale(MenuType.Trials);
        }

        /// <summary>
        /// One branch runs per frame. The scale follows the toggle first: 1.2 when on, 1 when off.
        /// After that, the toggle is switched on if MainNGUIController reports Trials as current.
        /// Nothing in this method switches the toggle off.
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
            }
            else
            {
                iToggle = GetComponent<UIToggle>();
            }
        }

        void OnClick()
        {
            // The same tip appears on every click, and no menu is opened from here.
            DialogRootController.instance.ShowTipDialog("该功能尚未开启");
        }    
    }
}
