/*
 * Login page button: on click it checks that both fields are filled, closes the current load page,
 * then hands the account and password to LoginManager to register or log in according to type.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 登陆页的登陆/注册按钮：用输入的账号和密码登陆或注册
    /// </summary>
    public class LoginButton : MonoBehaviour
    {
        public UIInput inputUserName;
        public UIInput inputPassword;
        public LoginType type = LoginType.Login;

        private void OnClick()
        {
            // Only the account name is trimmed; the password is passed exactly as typed.
            string userName = inputUserName.value.Trim();
            string password = inputPassword.value;
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
            {
                DialogRootController.instance.ShowTipDialog("请输入账号和密码");
                return;
            }
            LoadRootController.instance.CloseLoad();
            if (type == LoginType.Register)
                LoginManager.Ins.Register(userName, password);
            else
                LoginManager.Ins.Login(userName, password);
        }
    }
}
