/*
 * Drives server selection over HTTP and the game-server socket, and relays UI requests to whoever
 * subscribes. OnLogin fetches the server list and picks a server, and SelectServer can change that
 * choice. MarkServer saves the choice and opens the WsClient connection. QueryFuncConfig then
 * loads the chosen server's settings into Config and FuncMgr. Every HTTP call posts a form built
 * by NewForm. The Show and Close methods only raise their events, so they do nothing without a
 * subscriber.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 网络：游戏服务器列表、选服、功能配置，以及等待/错误/提示的界面事件
    /// </summary>
    public partial class ModNetwork
    {
        public const string LastServerKey = "LastServer";

        public event Action OnShowWaiting;
        public event Action OnCloseWaiting;
        public event Action<string, string, Action, string, Action> OnShowError;
        public event Action<string> OnShowTip;

        public List<ServerInfo> ServerList = new List<ServerInfo>();
        public ServerInfo NowServer;

        protected WsClient wsClient;

        /// <summary>
        /// 上次登陆的服务器
        /// </summary>
        public ServerInfo LastServer
        {
            get
            {
                // Returns null when nothing is saved or when the saved UUID is not in the current
                // list.
                string uuid = PlayerPrefs.GetString(LastServerKey);
                return ServerList.Find(s => s.UUID == uuid);
            }
        }

        public string GameServerUrl
        {
            get { return NowServer != null ? NowServer.Url : string.Empty; }
        }

        public void ShowWaiting()
        {
            if (OnShowWaiting != null) OnShowWaiting();
        }

        public void CloseWaiting()
        {
            if (OnCloseWaiting != null) OnCloseWaiting();
        }

        public void ShowError(string errMsg, string strButtonOK = "确定", Action okAction = null, string strButtonNO = "取消", Action noAction = null)
        {
            if (OnShowError != null) OnShowError(errMsg, strButtonOK, okAction, strButtonNO, noAction);
        }

        public void ShowTip(string tip)
        {
            if (OnShowTip != null) OnShowTip(tip);
        }

        /// <summary>
        /// 账号登陆后：取服务器列表，选中上次登陆的服务器（没有则选最新的）
        /// </summary>
        public void OnLogin(Action<bool> onDone)
        {
            FetchServerList(ret =>
            {
                // An existing selection, already re-matched by FetchServerList, is kept; otherwise
                // the saved server is used, else the last entry, e.g. ServerList[2] of three.
                if (ret && NowServer == null && ServerList.Count > 0)
                {
                    NowServer = LastServer ?? ServerList[ServerList.Count - 1];
                }
                onDone(ret);
            });
        }

        public void FetchServerList(Action<bool> onDone)
        {
            WWWForm form = NewForm();
            WebRequestMgr.Ins.SendRequest(Client.Config.ServerListURL, form, req =>
            {
                if (!req.Success)
                {
                    Debug.LogError("[Client] FetchServerList: " + req.errMsg);
                    ShowTip("获取服务器列表失败，请检查网络设置！");
                    onDone(false);
                    return;
                }
                JArray list = JArray.OptParse(req.content);
                // The current UUID is remembered so the selection survives the rebuild; if that
                // server is gone, NowServer ends up null.
                string nowUUID = NowServer != null ? NowServer.UUID : null;
                ServerList = new List<ServerInfo>();
                NowServer = null;
                for (int i = 0; i < list.Count; i++)
                {
                    // Index is the entry's position in the list, which is the index SelectServer
                    // expects.
                    ServerInfo info = new ServerInfo(list[i].AsObject(), i);
                    ServerList.Add(info);
                    if (info.UUID == nowUUID) NowServer = info;
                }
                onDone(true);
            });
        }

        public void SelectServer(int index)
        {
            // index must be within ServerList.
            NowServer = ServerList[index];
        }

        /// <summary>
        /// 记住本次登陆的服务器
        /// </summary>
        public void MarkServer()
        {
            // Requires NowServer; the UUID saved here is what LastServer matches on the next
            // login.
            PlayerPrefs.SetString(LastServerKey, NowServer.UUID);
            PlayerPrefs.Save();
            ConnectGameServer();
        }

        /// <summary>
        /// 连接所选的游戏服务器，并转发连接的等待/错误/提示事件
        /// </summary>
        protected void ConnectGameServer()
        {
            // Handlers are attached once per WsClient instance, so reconnecting, including after
            // Reset, does not register them again.
            if (wsClient != WsClient.Ins)
            {
                wsClient = WsClient.Ins;
                wsClient.OnShowWaiting += ShowWaiting;
                wsClient.OnCloseWaiting += CloseWaiting;
                wsClient.OnShowTip += ShowTip;
                wsClient.OnShowError += (msg, ok, okAction, no, noAction) => ShowError(msg, ok, okAction, no, noAction);
            }
            // An unset NowServer yields an empty URL.
            wsClient.Connect(GameServerUrl);
        }

        /// <summary>
        /// 取所选服务器的功能配置
        /// </summary>
        public void QueryFuncConfig(Action<bool, string> onDone)
        {
            WWWForm form = NewForm();
            // Needs NowServer to be set.
            form.AddField("server", NowServer.UUID);
            WebRequestMgr.Ins.SendRequest(Client.Config.FuncConfigURL, form, req =>
            {
                if (!req.Success)
                {
                    onDone(false, "获取服务器配置失败！");
                    return;
                }
                JObject json = JObject.OptParse(req.content);
                // A null from OptObject becomes an empty object in both places, through
                // SetServerConfig and the ??.
                Client.Config.SetServerConfig(json["Config"].OptObject());
                Client.FuncMgr.FuncConfig = json["FuncConfig"].OptObject() ?? new JObject();
                onDone(true, string.Empty);
            });
        }

        public void Reset()
        {
            // Only closes the socket; the event handlers stay attached to this wsClient.
            if (wsClient != null)
                wsClient.Close();
            NowServer = null;
            ServerList.Clear();
        }

        protected WWWForm NewForm()
        {
            WWWForm form = new WWWForm();
            // Every request carries the access key, channel id and version from Config.
            form.AddField("access", Client.Config.Access);
            form.AddField("cid", Client.Config.Channel);
            form.AddField("v", Client.Config.Version);
            return form;
        }
    }
}
