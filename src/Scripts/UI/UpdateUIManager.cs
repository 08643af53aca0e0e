/*
 * Static entry points for the UI during the update and login phase. Progress text and bar, retry
 * prompts and the load-layer page switches go to LoadRootController, and error dialogs go to
 * MainNGUIController. The last two methods reset the load layer either to the loading bar for
 * entering the main menu or to the home and login pages.
 */
using System;

namespace UI
{
    /// <summary>
    /// 更新、登录阶段的界面(加载层的进度、错误、重试、登录页)
    /// </summary>
    public static class UpdateUIManager
    {
        /// <summary>
        /// 设置进度文字和进度
        /// </summary>
        public static void SetUpdateProgress(string text, float progress = 0)
        {
            LoadRootController.instance.TipText = text;
            LoadRootController.instance.UpdateProgress = progress;
        }

        /// <summary>
        /// 显示错误提示(确定、取消按钮)
        /// </summary>
        public static void ShowError(string text, string strButtonOK, Action okAction, string strButtonNO, Action noAction)
        {
            MainNGUIController.Instance.OnError(text, strButtonOK, okAction, strButtonNO, noAction);
        }

        /// <summary>
        /// 显示重试页面
        /// </summary>
        public static void ShowRetryTip(string text, Action retryAction)
        {
            LoadRootController.instance.SetRetryTip(true, text, retryAction);
        }

        /// <summary>
        /// 进入主菜单：关闭登录的页面，只留加载条
        /// </summary>
        public static void StartMainMenu()
        {
            // Closing everything first leaves the loading bar as the only load page.
            LoadRootController.instance.CloseAllLoad();
            LoadRootController.instance.ShowLoad(LoadType.LoadingBar, true);
        }

        /// <summary>
        /// 回到登录页面(关闭其他页面，只留首页和登录页)
        /// </summary>
        public static void ShowLoginMenu()
        {
            LoadRootController.instance.CloseAllLoad();
            // Both pages are reopened after the full close, leaving exactly these two.
            LoadRootController.instance.ShowLoad(LoadType.HomePage, true);
            LoadRootController.instance.ShowLoad(LoadType.Login, true);
        }
    }
}
