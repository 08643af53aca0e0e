/*
 * Holds the client settings read from StreamingAssets/Config.json and a JSON object of
 * server-supplied settings. Load fills each public field from the key of the same name. Server is
 * set first because Url builds the URL fields from it. Server settings arrive later through
 * SetServerConfig and are read back by key with GetValue.
 */
using System;
using System.IO;
using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 客户端配置：启动时从StreamingAssets/Config.json读取；以"/"开头的地址接在Server之后。
    /// 环境变量BK_SERVER可替换Server（测试用本机端口）。服务器下发的配置由GetValue读取。
    /// </summary>
    public class ModConfig
    {
        public const string FileName = "Config.json";

        public string Server = string.Empty;
        public string Environment = string.Empty;
        public string Access = string.Empty;
        public string Platform = string.Empty;
        public int Channel;
        public int PType;
        public string Version = string.Empty;
        public int VersionCode;
        public string DeviceID = string.Empty;
        public bool IsLogEnable;
        public bool IsThirdLogin;
        public bool IgnoreUpdate;
        public bool IsTVMode;
        public bool IsInReview;
        public bool IsOrderEnable;

        public string UpdateURL = string.Empty;
        public string LoginURL = string.Empty;
        public string RegisterURL = string.Empty;
        public string QuickLoginURL = string.Empty;
        public string SDKLoginURL = string.Empty;
        public string ResetPwdURL = string.Empty;
        public string UserCenterURL = string.Empty;
        public string NoticeURL = string.Empty;
        public string DeviceURL = string.Empty;
        public string ServerListURL = string.Empty;
        public string FuncConfigURL = string.Empty;

        // 服务器下发的配置
        protected JObject serverConfig = new JObject();

        public void Load()
        {
            string path = Path.Combine(Application.streamingAssetsPath, FileName);
            JObject json = JObject.Parse(File.ReadAllText(path));
            // GetEnvironmentVariable returns null when the variable is unset, which is what lets
            // the ?? fall back to the file's entry.
            Server = System.Environment.GetEnvironmentVariable("BK_SERVER") ?? json["Server"].OptString();
            Environment = json["Environment"].OptString();
            Access = json["Access"].OptString();
            Platform = json["Platform"].OptString();
            Channel = json["Channel"].OptInt();
            PType = json["PType"].OptInt();
            Version = json["Version"].OptString();
            VersionCode = json["VersionCode"].OptInt();
            // When Config.json has no DeviceID, Unity's SystemInfo.deviceUniqueIdentifier is
            // passed as the fallback.
            DeviceID = json["DeviceID"].OptString(SystemInfo.deviceUniqueIdentifier);
            IsLogEnable = json["IsLogEnable"].OptBool();
            IsThirdLogin = json["IsThirdLogin"].OptBool();
            IgnoreUpdate = json["IgnoreUpdate"].OptBool();
            IsTVMode = json["IsTVMode"].OptBool();
            IsInReview = json["IsInReview"].OptBool();
            IsOrderEnable = json["IsOrderEnable"].OptBool();
            // These run after Server is assigned, so relative entries also pick up a BK_SERVER
            // override.
            UpdateURL = Url(json, "UpdateURL");
            LoginURL = Url(json, "LoginURL");
            RegisterURL = Url(json, "RegisterURL");
            QuickLoginURL = Url(json, "QuickLoginURL");
            SDKLoginURL = Url(json, "SDKLoginURL");
            ResetPwdURL = Url(json, "ResetPwdURL");
            UserCenterURL = Url(json, "UserCenterURL");
            NoticeURL = Url(json, "NoticeURL");
            DeviceURL = Url(json, "DeviceURL");
            ServerListURL = Url(json, "ServerListURL");
            FuncConfigURL = Url(json, "FuncConfigURL");
        }

        protected string Url(JObject json, string key)
        {
            string url = json[key].OptString();
            // Only a leading slash counts as relative: with Server set to S, '/login' becomes
            // 'S/login', while any other value, including an empty one, is returned unchanged.
            return url.StartsWith("/") ? Server + url : url;
        }

        public void SetServerConfig(JObject config)
        {
            // A null config becomes an empty object so GetValue can still index it;
            // ModNetwork.QueryFuncConfig is the caller that fills it.
            serverConfig = config ?? new JObject();
        }

        public string GetValue(string key, string defaultValue)
        {
            // defaultValue is passed to OptString as the fallback for this key.
            return serverConfig[key].OptString(defaultValue);
        }
    }
}
