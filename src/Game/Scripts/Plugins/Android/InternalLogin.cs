/*
 * This login plugin runs the game's own account flow through LoginManager, while still registering
 * with SDKManager so that native user events reach _UserCallback. StartLogin chooses between quick
 * login, the login screen and a login with cached credentials. OnLoginSuccess stores the returned
 * username and password hash that the next StartLogin checks. Quit and OnLoginServer use the SDK
 * only where SDKManager.IsSupport reports the feature; otherwise Quit falls back to
 * Application.Quit.
 */
using GameClient;
using UI;
using UnityEngine;
using XPlugin.Data.Json;

// 内部登录
public class InternalLogin : MonoBehaviour, ILoginPlugin
{
    /// <summary>
    /// 初始化
    /// </summary>
    void Start () {
        // The callback is addressed by this GameObject's name plus the method name, so the object
        // must keep that name and stay alive for native messages to reach _UserCallback.
        SDKManager.SetUserCallback(this, "_UserCallback");
    }

    /// <summary>
    /// 开始登录
    /// </summary>
    public void StartLogin()
    {
        // Review mode always uses quick login. Otherwise, a logout or a missing cached username
        // sends the player to the login screen. Only a cached username with no logout goes to
        // LoginManager.Login.
        if (Client.Config.IsInReview)
        {
            LoginManager.Ins.QuickLogin();
        }
        else if(LoginManager.Ins.IsLogout || string.IsNullOrEmpty(LoginManager.Ins.CachedUserName))
        {
            LoadRootController.instance.ShowLoad(LoadType.Login);
        }
        else
        {
            LoginManager.Ins.Login();
        }
    }

    /// <summary>
    /// 登出
    /// </summary>
    public void Logout()
    {
        LoginManager.Ins.DoLogout();
    }

    public void ChangeUser()
    {
        // Confirming only calls LoginManager.Logout. Cancel passes a null action, so the dialog
        // simply closes.
        MainNGUIController.Instance.OnError("是否需要切换账号？", "确定", () => { GameClient.LoginManager.Ins.Logout(); },"取消",null);
    }

    /// <summary>
    /// 登录成功
    /// </summary>
    public void OnLoginSuccess(JObject result)
    {
        // StartLogin reads this cached name, so after a success the next StartLogin skips the
        // login screen unless IsLogout is set.
        LoginManager.Ins.CachedUserName = result["username"].OptString();
        LoginManager.Ins.CachedPasswordMD5 = result["password"].OptString();
    }

    /// <summary>
    /// 登录失败
    /// </summary>
    public void OnLoginFail()
    {
        // A failed login returns to the same login screen that StartLogin shows to a logged-out
        // player.
        LoadRootController.instance.ShowLoad(LoadType.Login);
    }

    /// <summary>
    /// 打开用户中心
    /// </summary>
    public void OpenUserCenter()
    {
        // The session token is formatted into the configured user-center URL. In TV mode the URL
        // is shown as a scan-code dialog instead of opening a browser.
        var url = string.Format(Client.Config.UserCenterURL, LoginManager.Ins.Token);
        if (JoystickInputController.FocusableManager.TVMode)
        {
            UserCenterScanCodeDialog.Show(url);
        }
        else
        {
            Application.OpenURL(url);
        }
    }

    /// <summary>
    /// 是否支持退出
    /// </summary>
    public bool IsSupportQuit()
    {
        return SDKManager.IsSupport("Quit");
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void Quit()
    {
        if (SDKManager.IsSupport("Quit"))
        {
            SDKManager.Quit();
        }
        else
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// 切换服务器登录
    /// <param name="type">1创角，2登录,3退出</param>
    /// </summary>
    public void OnLoginServer(int type)
    {
        if (SDKManager.IsSupport("OnLoginServer"))
        {
            // This reports server and role state to the SDK. Per the doc comment, type is 1 for
            // role creation, 2 for login and 3 for quit. An empty nickname or no guild is sent as
            // the fallback text.
            SDKManager.OnLoginServer(new JObject
            {
                ["Type"] = type,
                ["Server_Id"] = Client.Network.NowServer.UUID,
                ["Server_Name"] = Client.Network.NowServer.Name,
                ["Open_Id"] = LoginManager.Ins.OpenUID,
                ["Role_Id"] = Client.Me.PlayerID.ToString(),
                ["Role_Name"] = !string.IsNullOrEmpty(Client.Me.Nickname) ? Client.Me.Nickname : "无",
                ["Role_Level"] = Client.Me.Level.ToString(),
                ["Role_Balance"] = Client.Me.Gem.Amount.ToString(),
                ["Role_VIP"] = Client.Me.VIPLevel.ToString(),
                ["Role_Guild"] = Client.Me.Guild != null ? Client.Me.Guild.Name : "无",
                ["Role_CreateTime"] = Client.Me.CreateAt,
                ["Role_Power"] = Client.Me.GetTotalBattlePower(),
            });
        }
    }

    /// <summary>
    /// 显示悬浮窗
    /// </summary>
    public void OnShowFloatView(bool isShow)
    {
    }

    private void _UserCallback(string msg)
    {
        // The message is JSON with a code field, read as UserResultCode with None as the default,
        // and a msg field carrying the payload text.
        JObject json = JObject.Parse(msg);
        UserResultCode code = json["code"].OptEnum<UserResultCode>(UserResultCode.None);
        string data = json["msg"].OptString();
        Debug.Log("_UserCallback code=" + code + ", msg=" + data);
        switch (code)
        {
            case UserResultCode.NotSupport:              // SDK不支持的功能
                break;
            case UserResultCode.InitSuccess:             // 初始化成功
                break;
            case UserResultCode.InitFailed:              // 初始化失败
                break;
            case UserResultCode.LoginSuccess:            // 登录成功
                break;
            case UserResultCode.LoginFailed:             // 登录失败或取消
                break;
            case UserResultCode.LogoutSuccess:           // 登出成功
                // Only logout success, user-center entry and account binding are acted on. Every
                // other code is just logged above.
                LoginManager.Ins.DoLogout();
                break;
            case UserResultCode.LogoutFailed:            // 登出失败
                break;
            case UserResultCode.EnterUserCenter:         // 进入用户中心
                // The URL is handled the same way as in OpenUserCenter: a scan-code dialog in TV
                // mode, otherwise the browser.
                var url = string.Format(Client.Config.UserCenterURL, LoginManager.Ins.Token);
                if (JoystickInputController.FocusableManager.TVMode)
                {
                    UserCenterScanCodeDialog.Show(url);
                }
                else
                {
                    Application.OpenURL(url);
                }
                break;
            case UserResultCode.LeaveUserCenter:         // 离开用户中心
                break;
            case UserResultCode.ChangeUserSuccess:       // 切换账号成功
                break;
            case UserResultCode.ChangeUserFailed:        // 切换账号失败或取消
                break;
            case UserResultCode.BindAccount:             // 绑定账号
                LoginManager.Ins.SDKBind(data);
                break;
        }
    }
}
