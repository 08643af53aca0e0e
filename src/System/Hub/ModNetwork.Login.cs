/*
 * OnStartGame passes its completion callback straight to LoginManager.Ins.RequestEnterGame.
 */
using System;

namespace GameClient
{
    public partial class ModNetwork
    {
        /// <summary>
        /// 进入游戏：登陆所选的游戏服务器
        /// </summary>
        public void OnStartGame(Action<bool> onDone)
        {
            LoginManager.Ins.RequestEnterGame(onDone);
        }
    }
}
