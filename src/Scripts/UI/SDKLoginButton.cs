/*
 * ShowSDKLogin stores a one-shot callback and opens the SDK login page. The click closes the page
 * and runs that callback. When none is pending, it shows the waiting indicator and starts
 * SDKManager.Login.
 */
using System;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// SDK登陆页的登陆按钮：显示登陆页，点击后关闭页面并开始SDK登陆（选择登陆页上的：直接SDK登陆）
    /// </summary>
    public class SDKLoginButton : MonoBehaviour
    {
        private static Action onLogin;

        public static void ShowSDKLogin(Action onClick)
        {
            onLogin = onClick;
            LoadRootController.instance.ShowLoad(LoadType.SDKLogin);
        }

        private void OnClick()
        {
            LoadRootController.instance.CloseLoad();
            Action action = onLogin;
            // Cleared before invoking so the callback runs at most once.
            onLogin = null;
            if (action != null)
            {
                action();
                return;
            }
            MainNGUIController.Instance.ShowWaiting();
            SDKManager.Login();
        }
    }
}
