/*
 * Contract for a login backend: starting login, logout and user switching, the user center, login
 * results, server entry type, quitting support and a floating view toggle.
 */
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 登陆插件接口（内部登陆、SDK登陆）
    /// </summary>
    public interface ILoginPlugin
    {
        void StartLogin();

        void Logout();

        void ChangeUser();

        void OpenUserCenter();

        void OnLoginSuccess(JObject result);

        void OnLoginFail();

        bool IsSupportQuit();

        void Quit();

        /// <param name="type">0正常，1快速</param>
        void OnLoginServer(int type);

        void OnShowFloatView(bool isShow);
    }
}
