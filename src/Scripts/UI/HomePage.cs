/*
 * Shows account and version details in a label and keeps them current. Start draws them once and
 * subscribes to the login and logout events, and each of those events redraws the text through
 * SetVersionDisplay.
 */
using UnityEngine;

namespace UI
{
    public class HomePage : MonoBehaviour
    {
        public UILabel labVersion;

        /// <summary>
        /// Set in Awake, so it points at the most recently awakened HomePage.
        /// </summary>
        public static HomePage Instance;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            GameClient.Client.EventMgr.AddSysListener(GameClient.EventEnum.System_Login, OnEvent);
            GameClient.Client.EventMgr.AddSysListener(GameClient.EventEnum.System_Logout, OnEvent);
            SetVersionDisplay();
        }

        public void SetVersionDisplay()
        {
            string strVer = GameClient.Client.Update.CurrentVersion;

            string strUser = string.Empty;
            // The account line is added only when a user ID is set; with ID 0 the label shows just
            // the version line.
            if (GameClient.LoginManager.Ins.UserID != 0)
            {
                strUser = "账号：" + GameClient.LoginManager.Ins.UserID + " (" + GameClient.Client.Config.Environment + ")\n";
            }

            labVersion.text = strUser + "版本：" + strVer + " (" + GameClient.Client.Config.Access + "," + GameClient.Client.Config.Platform + "," + Application.unityVersion + ")";
        }

        private void OnEvent(GameClient.EventEnum eventType, object[] args)
        {
            SetVersionDisplay();
        }
    }
}
