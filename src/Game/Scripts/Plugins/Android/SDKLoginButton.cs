using System;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// SDK登陆界面的登陆按钮：显示登陆界面，点击后关闭界面并开始SDK登陆
    /// </summary>
    public class SDKLoginButton : MonoBehaviour
    {
        private static Action onLogin;

        public static void ShowSDKLogin(Action login)
        {
            onLogin = login;
            LoadRootController.instance.ShowLoad(LoadType.SDKLogin);
        }

        void OnClick()
        {
            LoadRootController.instance.CloseLoad();
            Action login = onLogin;
            onLogin = null;
            if (login != null)
            {
                login();
            }
        }
    }
}
