/*
 * Keeps a lazily created single instance that tracks which MonoBehaviour windows are open, plus a
 * public black-overlay alpha. ShowWindow adds a window only if it is not already listed, and
 * CloseWindow removes it. As a result, ShowGUI is true exactly while at least one shown window has
 * not been closed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameClient
{
    /// <summary>
    /// IMGUI 窗口管理：记录显示中的窗口与背景黑幕透明度（此处不绘制）
    /// </summary>
    public class ClientGUI
    {
        private static ClientGUI ins;

        public static ClientGUI Ins
        {
            get { return ins ?? (ins = new ClientGUI()); }
        }

        /// <summary>
        /// 背景黑幕透明度
        /// </summary>
        public float BlackAlpha;

        private readonly List<MonoBehaviour> windows = new List<MonoBehaviour>();

        /// <summary>
        /// 是否有窗口显示中
        /// </summary>
        public bool ShowGUI
        {
            get { return windows.Count > 0; }
        }

        /// <summary>
        /// 显示窗口；modal 的窗口在 IMGUI 中挡住其后的输入
        /// </summary>
        public void ShowWindow(MonoBehaviour window, bool modal)
        {
            if (!windows.Contains(window))
                windows.Add(window);
        }

        public void CloseWindow(MonoBehaviour window)
        {
            windows.Remove(window);
        }
    }
}
