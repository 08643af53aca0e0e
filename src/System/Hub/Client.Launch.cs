/*
 * Client startup: initialises login, audio, notifications and the word filter, then runs the
 * update check last.
 */
using UI;

namespace GameClient
{
    public partial class Client
    {
        /// <summary>
        /// 启动：登陆插件、音频设置、本地推送、屏蔽字，然后检查更新（通过后进入登陆流程）
        /// </summary>
        void Start()
        {
            LoginManager.Ins.Init();
            AudioController.Instance.Init();
            Notification.Init();
            Words.InitDFA();
            Update.DoUpdate();
        }
    }
}
