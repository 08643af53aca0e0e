using XPlugin.Data.Json;
using UnityEngine;

namespace GameClient
{
    /// <summary>
    /// 空的登陆插件
    /// </summary>
    public class NullLoginPlugin : MonoBehaviour, ILoginPlugin
    {
        /// <summary>
        /// 开始登陆
        /// </summary>
        public void StartLogin()
        {
            // Reports the missing plugin through the normal failure path. OnLogin(false, null)
            // shows the network tip and calls OnLoginFail on the manager's current plugin. A
            // LoginManager must exist in the scene.
            Debug.LogError("未设置登陆插件！");
            LoginManager.Ins.OnLogin(false, null);
        }

        /// <summary>
        /// 退出登陆
        /// </summary>
        public void Logout()
        {
        }

        /// <summary>
        /// 切换账号
        /// </summary>
        public void ChangeUser()
        {
        }

        /// <summary>
        /// 打开用户中心
        /// </summary>
        public void OpenUserCenter()
        {
        }

        /// <summary>
        /// 登陆成功
        /// </summary>
        public void OnLoginSuccess(JObject result)
        {
        }

        /// <summary>
        /// 登陆失败
        /// </summary>
        public void OnLoginFail()
        {
        }

        /// <summary>
        /// 是否支持退出功能
        /// </summary>
        /// <returns></returns>
        public bool IsSupportQuit()
        {
            // No quit support, so LoginManager.IsSupportQuit returns false while this plugin is
            // set.
            return false;
        }

        /// <summary>
        /// 退出
        /// </summary>
        public void Quit()
        {
        }

        /// <summary>
        /// 登陆服务器
        /// </summary>
        /// <param name="type">0正常，1快速</param>
        public void OnLoginServer(int type)
        {
        }

        /// <summary>
        /// 显示隐藏浮点按钮
        /// </summary>
        /// <param name="isShow"></param>
        public void OnShowFloatView(bool isShow)
        {
        }
    }
}
