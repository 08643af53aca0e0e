/*
 * Runs the client's account login and game-server entry by delegating platform-specific steps to
 * an ILoginPlugin component, while doing the HTTP account requests and the socket handshake
 * itself. Init or SetLoginPlugin must run first, because most public methods call LoginPlugin
 * without a null check. Register, both Login overloads, QuickLogin and SDKLogin post a form
 * through WebRequestMgr, and every reply flows through RequestCallback into OnLogin. OnLogin fills
 * the session fields (UserID, Token and so on), after which RequestEnterGame sends them to the
 * game server. DoLogout clears those fields, and ReConnect resends them whenever the socket
 * reconnects after the client has initialised.
 */
using System;
using System.Text;
using XPlugin.Data.Json;
using XPlugin.Security;
using UnityEngine;
using UI;

namespace GameClient
{
    /// <summary>
    /// 登陆流程管理器
    /// </summary>
    public class LoginManager : MonoBehaviour
    {
        /// <summary>
        /// Filled by Init or SetLoginPlugin; the forwarding methods below dereference it directly,
        /// so it must be set before they are called.
        /// </summary>
        public ILoginPlugin LoginPlugin;           //登陆插件

        /// <summary>
        /// Session identity: written by OnLogin from the server's result, sent to the game server
        /// by RequestEnterGame and ReConnect, and reset to 0 or empty by DoLogout.
        /// </summary>
        [NonSerialized]
        public int UserID;      // 登陆用户ID 
        [NonSerialized]
        public string UserName = string.Empty;// 登陆用户名
        [NonSerialized]
        public int UserType;      // 登陆用户类型
        [NonSerialized]
        public string Token = string.Empty;         // 登陆令牌
        [NonSerialized]
        public string OpenUID = string.Empty;      // 用户OpenID

        /// <summary>
        /// Set to true by DoLogout; no code in this class sets it back to false.
        /// </summary>
        public bool IsLogout;

        private static LoginManager ins = null;            //本地单态
        /// <summary>
        /// Looks up the scene instance lazily; if none exists the lookup returns null, ins stays
        /// null, and every later access searches the scene again.
        /// </summary>
        public static LoginManager Ins { get { return ins ?? (ins = GameObject.FindObjectOfType<LoginManager>()); } }

        void Start()
        {
            // Every later socket connection triggers OnConnect, which only reconnects once the
            // client has finished initialising.
            Client.EventMgr.AddSysListener(EventEnum.System_WsClientConnected, OnConnect);
        }

        /// <summary>
        /// 设置插件
        /// </summary>
        public ILoginPlugin SetLoginPlugin<T>() where T : MonoBehaviour, ILoginPlugin
        {
            // Keeps at most one plugin: an existing plugin of the requested type is reused, while
            // one of another type has its whole GameObject destroyed before the new one is
            // created.
            if (LoginPlugin != null)
            {
                if (LoginPlugin is T)
                {
                    return LoginPlugin;
                }
                DestroyImmediate((LoginPlugin as MonoBehaviour).gameObject);
            }
            // The plugin lives on its own child GameObject named after its type, so destroying
            // that object removes exactly one plugin.
            var obj = new GameObject(typeof(T).Name);
            obj.transform.parent = gameObject.transform;
            LoginPlugin = obj.AddComponent<T>();
            return LoginPlugin;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Leaves an already assigned plugin untouched; otherwise Config.IsThirdLogin chooses
            // the SDK-backed plugin over the internal one.
            if (LoginPlugin == null)
            {
                if (Client.Config.IsThirdLogin)
                {
                    SetLoginPlugin<SDKLogin>();
                }
                else
                {
                    SetLoginPlugin<InternalLogin>();
                }
            }
        }

        /// <summary>
        /// 开始登陆
        /// </summary>
        public void StartLogin()
        {
            LoginPlugin.StartLogin();
        }

        /// <summary>
        /// 登录到游戏服务器
        /// </summary>
        /// <param name="type">0正常，1快速</param>
        public void OnLoginServer(int type = 0)
        {
            LoginPlugin.OnLoginServer(type);
        }

        /// <summary>
        /// 切换账号
        /// </summary>
        public void ChangeUser()
        {
            LoginPlugin.ChangeUser();
        }

        /// <summary>
        /// 打开密码重置地址
        /// </summary>
        public void OpenResetPassword()
        {
            // Opens the configured URL directly and does not go through the plugin.
            Application.OpenURL(Client.Config.ResetPwdURL);
        }

        /// <summary>
        /// 打开用户中心
        /// </summary>
        public void OpenUserCenter()
        {
            LoginPlugin.OpenUserCenter();
        }

        /// <summary>
        /// 显示隐藏浮动按钮
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowFloatView(bool isShow)
        {
            LoginPlugin.OnShowFloatView(isShow);
        }

        /// <summary>
        /// 是否支持退出
        /// </summary>
        /// <returns></returns>
        public bool IsSupportQuit()
        {
            return LoginPlugin.IsSupportQuit();
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void Quit()
        {
            LoginPlugin.Quit();
        }

        /// <summary>
        /// 逻辑层退出
        /// </summary>
        public void DoLogout()
        {
            // Teardown order: UI, client state and network are reset before the session fields are
            // cleared, and the update flow is restarted last with a null callback.
            UI.MainNGUIController.Instance.Reset();
            Client.Ins.Reset();
            Client.Network.Reset();
            // Goes through LoginPlugin, so a plugin must still be assigned at logout.
            ShowFloatView(false);
            UserID = 0;
            UserName = string.Empty;
            UserType = 0;
            Token = string.Empty;
            OpenUID = string.Empty;
            this.IsLogout = true;
            Client.Update.DoUpdate(null);
        }

        public void Logout()
        {
            Debug.Log("[Client] Logout!");
            // Leaves the session fields alone; it only notifies the plugin and broadcasts
            // System_Logout to listeners.
            LoginPlugin.Logout();
            Client.EventMgr.SendEvent(EventEnum.System_Logout);
        }

        #region Login

        public string CachedUserName
        {
            // Stored in PlayerPrefs under the key "UserName"; Unity returns an empty string when
            // the key has never been written.
            get { return PlayerPrefs.GetString("UserName"); }
            set { PlayerPrefs.SetString("UserName", value); }
        }

        public string CachedPasswordMD5
        {
            // The key is "Password", but Login() and QuickLogin() send this value unchanged as the
            // password field, so it must already hold the MD5 digest.
            get { return PlayerPrefs.GetString("Password"); }
            set { PlayerPrefs.SetString("Password", value); }
        }

        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public void Register(string userName, string password)
        {
            // Posts the same six device and config fields as the login requests, plus the given
            // credentials, and routes the reply through RequestCallback, so a successful
            // registration is handled as a login.
            UI.MainNGUIController.Instance.ShowWaiting();

            WWWForm form = new WWWForm();
            form.AddField("access", Client.Config.Access);
            form.AddField("ptype", Client.Config.PType);
            form.AddField("udid", Client.Config.DeviceID);
            form.AddField("os_id", Client.Config.Platform);
            form.AddField("cid", Client.Config.Channel);
            form.AddField("v", Client.Config.Version);
            form.AddField("username", userName);
            form.AddField("password", password);

            string url = Client.Config.RegisterURL;
            if (Client.Config.IsLogEnable) Debug.Log("[Client] Register URL=" + url);
            WebRequestMgr.Ins.SendRequest(url, form, RequestCallback);
        }

        /// <summary>
        /// 使用缓存数据登陆
        /// </summary>
        public void Login()
        {
            // Replays the cached name and digest against LoginURL with no hashing here.
            UI.MainNGUIController.Instance.ShowWaiting();

            WWWForm form = new WWWForm();
            form.AddField("access", Client.Config.Access);
            form.AddField("ptype", Client.Config.PType);
            form.AddField("udid", Client.Config.DeviceID);
            form.AddField("os_id", Client.Config.Platform);
            form.AddField("cid", Client.Config.Channel);
            form.AddField("v", Client.Config.Version);
            form.AddField("username", CachedUserName);
            form.AddField("password", CachedPasswordMD5);

            string url = Client.Config.LoginURL;
            if (Client.Config.IsLogEnable) Debug.Log("[Client] Login URL=" + url);
            WebRequestMgr.Ins.SendRequest(url, form, RequestCallback);
        }

        /// <summary>
        /// 使用用户名和密码登陆
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public void Login(string userName, string password)
        {
            UI.MainNGUIController.Instance.ShowWaiting();

            WWWForm form = new WWWForm();
            form.AddField("access", Client.Config.Access);
            form.AddField("ptype", Client.Config.PType);
            form.AddField("udid", Client.Config.DeviceID);
            form.AddField("os_id", Client.Config.Platform);
            form.AddField("cid", Client.Config.Channel);
            form.AddField("v", Client.Config.Version);
            form.AddField("username", userName);
            // Unlike the cached variants, this overload hashes the plain password with MD5Util
            // before sending it.
            form.AddField("password", MD5Util.GetMD5(password));

            string url = Client.Config.LoginURL;
            if (Client.Config.IsLogEnable) Debug.Log("[Client] Login URL=" + url);
            WebRequestMgr.Ins.SendRequest(url, form, RequestCallback);
        }

        /// <summary>
        /// 快捷登陆
        /// </summary>
        public void QuickLogin()
        {
            UI.MainNGUIController.Instance.ShowWaiting();

            WWWForm form = new WWWForm();
            form.AddField("access", Client.Config.Access);
            form.AddField("ptype", Client.Config.PType);
            form.AddField("udid", Client.Config.DeviceID);
            form.AddField("os_id", Client.Config.Platform);
            form.AddField("cid", Client.Config.Channel);
            form.AddField("v", Client.Config.Version);
            form.AddField("username", CachedUserName);
            form.AddField("password", CachedPasswordMD5);

            // Sends the same cached credentials as Login() but to QuickLoginURL.
            string url = Client.Config.QuickLoginURL;
            if (Client.Config.IsLogEnable) Debug.Log("[Client] QuickLogin URL=" + url);
            WebRequestMgr.Ins.SendRequest(url, form, RequestCallback);
        }

        /// <summary>
        /// SDK登陆
        /// </summary>
        public void SDKLogin(string args)
        {
            UI.MainNGUIController.Instance.ShowWaiting();

            WWWForm form = new WWWForm();
            // The SDK payload string goes in the "args" field, and no username or password is
            // sent.
            form.AddField("args", args);
            form.AddField("access", Client.Config.Access);
            form.AddField("ptype", Client.Config.PType);
            form.AddField("udid", Client.Config.DeviceID);
            form.AddField("os_id", Client.Config.Platform);
            form.AddField("cid", Client.Config.Channel);
            form.AddField("v", Client.Config.Version);

            string url = Client.Config.SDKLoginURL;
            if (Client.Config.IsLogEnable) Debug.Log("[Client] SDKLogin URL=" + url);
            WebRequestMgr.Ins.SendRequest(url, form, RequestCallback);
        }

        /// <summary>
        /// Posts to the same SDKLoginURL as SDKLogin but parses the reply itself instead of going
        /// through OnLogin, so the current session fields are never overwritten.
        /// </summary>
        public void SDKBind(string args)
        {
            UI.MainNGUIController.Instance.ShowWaiting();

            WWWForm form = new WWWForm();
            form.AddField("args", args);
            form.AddField("access", Client.Config.Access);
            form.AddField("ptype", Client.Config.PType);
            form.AddField("udid", Client.Config.DeviceID);
            form.AddField("os_id", Client.Config.Platform);
            form.AddField("cid", Client.Config.Channel);
            form.AddField("v", Client.Config.Version);

            string url = Client.Config.SDKLoginURL;
            if (Client.Config.IsLogEnable) Debug.Log("[Client] SDKLogin URL=" + url);
            WebRequestMgr.Ins.SendRequest(url, form, delegate(WebRequest req)
            {
                // success requires both a completed request and errCode 1; otherUser is true when
                // the returned user_id differs from the logged-in UserID (for example 1002 against
                // 1001). Both flags are passed to SDKManager.OnBind.
                bool success = false;
                bool otherUser = false;
                if (req.Success)
                {
                    JObject json = JObject.OptParse(req.content);
                    if (json["errCode"].OptInt() == 1)
                    {
                        JObject result = json["result"].OptObject();
                        int userID = result["user_id"].OptInt();
                        if (this.UserID != userID)
                        {
                            otherUser = true;
                        }
                        success = true;
                    }
                }
                SDKManager.OnBind(success, otherUser);
            });
        }

        /// <summary>
        /// 登陆回调
        /// </summary>
        public void OnLogin(bool success, string content)
        {
            // content is parsed only on the success path, so a null content with success false, as
            // NullLoginPlugin sends, is safe.
            if (success)
            {
                // This check uses the previous IsLogEnable value, because the server's is_test
                // flag is only applied to it further down.
                if (Client.Config.IsLogEnable)
                    Debug.Log("[Client] OnLogin: " + content);
                JObject json = JObject.OptParse(content);
                // errCode 1 is the only value treated as success; any other value, including a
                // missing field, takes the failure branch.
                if (json["errCode"].OptInt() == 1)
                {
                    JObject result = json["result"].AsObject();
                    UserID = result["user_id"].AsInt();
                    UserName = result["username"].AsString();
                    UserType = result["account"].AsInt();
                    Token = result["token"].AsString();
                    OpenUID = result["openid"].OptString();
                    // Channel and PType are overwritten only when the server returns them,
                    // otherwise the OptInt defaults keep the current config values.
                    Client.Config.Channel = result["channel"].OptInt(Client.Config.Channel);
                    Client.Config.PType = result["ptype"].OptInt(Client.Config.PType);

                    Reporter reporter = GameObject.FindObjectOfType<Reporter>();
                    if (reporter != null)
                    {
                        // is_test enables the in-game Reporter and, below, client logging; is_gm
                        // enables the GM menu. Both flags default to false when absent.
                        reporter.enabled = result["is_test"].OptBool();
                    }
                    var gmMenu = GameObject.FindObjectOfType<GMMenu>();
                    if (gmMenu != null)
                    {
                        gmMenu.enabled = result["is_gm"].OptBool();
                    }

                    Client.Config.IsLogEnable = result["is_test"].OptBool();

                    // The plugin sees the raw result object before the System_Login event is sent.
                    LoginPlugin.OnLoginSuccess(result);
                }
                else
                {
                    string tip = json ["errMessage"].OptString("登陆失败");
                    DialogRootController.instance.ShowTipDialog(tip);
                    LoginPlugin.OnLoginFail();
                    // Returning here skips the System_Login event and the network login, so a
                    // rejected account never reaches the game-server step.
                    return;
                }

                Client.EventMgr.SendEvent(EventEnum.System_Login);
                // The waiting indicator is closed again when the network login finishes; a failed
                // network login is reported to the plugin as a login failure.
                Client.Network.OnLogin(ret =>
                {
                    UI.MainNGUIController.Instance.CloseWaiting();
                    if (ret == true)
                    {
                        GameNotice.Show();
                    }
                    else
                    {
                        LoginPlugin.OnLoginFail();
                    }
                });
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("网络请求失败，请检查网络设置！");
                LoginPlugin.OnLoginFail();
            }
        }

        /// <summary>
        /// 请求回调 
        /// </summary>
        private void RequestCallback(WebRequest request)
        {
            // Closes the waiting indicator opened by the request method before OnLogin runs,
            // whatever the outcome.
            UI.MainNGUIController.Instance.CloseWaiting();

            if (request.Success)
            {
                OnLogin(true, request.content);
            }
            else
            {
                Debug.LogError(request.errMsg);
                OnLogin(false, null);
            }
        }

        #endregion Login

        #region 进入游戏

        public void RequestEnterGame(Action<bool> onDone = null)
        {
            // Without a game server URL the sequence cannot start, so onDone(false) is the only
            // callback made on this path.
            if (Client.Network.GameServerUrl == string.Empty)
            {
                Debug.LogError("Game Server URL not set!");
                if (onDone != null) onDone(false);
                return;
            }

            LoadRootController.instance.ShowLoad(LoadType.LoadingBar, true);
            UpdateUIManager.SetUpdateProgress("正在连接服务器...", 0);
            // The chain is MarkServer, then QueryFuncConfig, then the System/Login pack, then
            // StartInit, then SyncAll; any failing step offers a retry that restarts the whole
            // chain with the same onDone.
            Client.Network.MarkServer();
            Client.Network.QueryFuncConfig((ret, msg) =>
            {
                if (!ret)
                {
                    UpdateUIManager.ShowRetryTip(msg, () => RequestEnterGame(onDone));
                }
                else
                {
                    // P is positional: server UUID, user ID as a string, token, current client
                    // version, access and ptype, in that order.
                    WsClient.Ins.AddPack(new PackItem()
                    {
                        M = "System", A = "Login",
                        P = new JArray{ Client.Network.NowServer.UUID, UserID.ToString(), Token, Client.Update.CurrentVersion, Client.Config.Access, Client.Config.PType},
                        CallBack = (pack) =>
                        {
                            if (pack.Success)
                            {
                                // The first message element is taken as the server's info object
                                // and handed to Client.Ins before initialisation starts.
                                JObject result = pack.Msg[0].AsObject();
                                Client.Ins.SetInfoJson(result);
                                Client.Ins.StartInit(e =>
                                {
                                    if (e == null)
                                    {
                                        // After a successful init the server list is cleared, the
                                        // plugin is told about a normal (type 0) server login, and
                                        // onDone is passed to SyncAll.
                                        Client.Network.ServerList.Clear();
                                        LoginManager.Ins.OnLoginServer();
                                        Client.System.SyncAll(onDone);
                                    }
                                    else
                                    {
                                        Debug.LogException(e);
                                        UpdateUIManager.ShowRetryTip("客户端初始化异常！", () =>
                                        {
                                            // Client state is reset before retrying, so a second
                                            // StartInit does not run on top of partial state from
                                            // the failed one.
                                            Client.Ins.Reset();
                                            RequestEnterGame(onDone);
                                        });
                                    }
                                });
                            }
                            else
                            {
                                UpdateUIManager.ShowRetryTip("登陆游戏服务器失败！", () => RequestEnterGame(onDone));
                            }
                        }
                    }, false);
                }
            });
        }

        /// <summary>
        /// Sends only the server UUID, user ID and token, which relies on OnLogin having filled
        /// them and DoLogout not having cleared them since.
        /// </summary>
        public void ReConnect(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "System", A = "ReConnect",
                P = new JArray { Client.Network.NowServer.UUID, UserID.ToString(), Token },
                OnDone = onDone,
            }, true);
        }

        private void OnConnect(EventEnum eventEnum, object[] args)
        {
            // Before Client.Ins reports Inited a connection event sends nothing; after that, every
            // connection event sends ReConnect with no completion callback.
            if (Client.Ins.Inited)
                ReConnect();
        }

        #endregion 进入游戏
    }
}
