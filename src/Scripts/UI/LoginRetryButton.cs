/*
 * On click, passes false and an empty text to LoadRootController.SetRetryTip.
 */
using UnityEngine;
using XLua;

namespace UI
{
    public class LoginRetryButton : MonoBehaviour
    {
        private void OnClick()
        {
            LoadRootController.instance.SetRetryTip(false, string.Empty);
        }
    }
}
