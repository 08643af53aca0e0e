using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 登陆插件：内部账号登陆或渠道SDK登陆
    /// </summary>
    public interface ILoginPlugin
    {
        /// <summary>
        /// 开始登陆
        /// </summary>
        void StartLogin();

        /// <summary>
        /// 登出
        /// </summary>
        void Logout();

        /// <summary>
        /// 切换账号
        /// </summary>
        void ChangeUser();

        /// <summary>
        /// 打开用户中心
        /// </summary>
        void OpenUserCenter();

        /// <summary>
        /// 登陆成功
        /// </summary>
        void OnLoginSuccess(JObject result);

        /// <summary>
        /// 登陆失败
        /// </summary>
        void OnLoginFail();

        /// <summary>
        /// 是否由插件处理退出
        /// </summary>
        bool IsSupportQuit();

        /// <summary>
        /// 退出
        /// </summary>
        void Quit();

        /// <summary>
        /// 登陆游戏服务器后上报角色信息（1创建 2登陆 3退出）
        /// </summary>
        void OnLoginServer(int type);

        /// <summary>
        /// 显示或隐藏悬浮窗
        /// </summary>
        void OnShowFloatView(bool isShow);
    }
}
