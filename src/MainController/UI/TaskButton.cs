/*
 * Tints its icon dark gray on every enable and answers each click with a feature-not-open tip.
 */
using UnityEngine;
namespace UI
{
    public class TaskButton : MonoBehaviour
    {
        public UISprite sprIcon;
        private Color grayColor = new Color(0.2f,0.2f,0.2f);
        void OnEnable()
        {
            SetButtonEnable(false);
        }

        /// <summary>
        /// True shows the icon white, and false tints it 0.2 gray.
        /// </summary>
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

        void OnClick()
        {
            DialogRootController.instance.ShowTipDialog("该功能尚未开启");
        }
    }
}
