/*
 * A single dialog instance shows a waiting message while the network is busy, and an error message
 * with a close button when something fails. Awake stores the instance in the static field, and
 * Start hooks ShowWaiting and CloseWaiting to the network events. The static entry points fill in
 * the message fields, save the current backdrop alpha and ask ClientGUI to show the window. Close
 * restores the saved alpha. Each member first hands the call to its static hook delegate when one
 * is set, and then skips its own body.
 */
#pragma warning disable 184

namespace GameClient
{
    public class NetDialog : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Set by Awake. The static methods dereference it, so calling them before Awake runs
        /// throws a NullReferenceException.
        /// </summary>
        private static NetDialog ins;
        /// <summary>
        /// Backdrop alpha saved before the dialog dims the screen, so Close can put it back.
        /// </summary>
        private float originAlpha;
        private string msg;
        /// <summary>
        /// True only for error dialogs, and it makes WinFunc draw the close button.
        /// </summary>
        private bool showClose;
        public GUIWindow Window;

        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        private static XLua.__Gen_Hotfix_Delegate64 __Hotfix0_ShowWaiting;
        private static XLua.__Gen_Hotfix_Delegate64 __Hotfix0_CloseWaiting;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnError;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Close;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Awake;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Start;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_WinFunc;

        public NetDialog()
        {
            // The window is built before the constructor hook runs, so a hook already sees it set.
            Window = new GUIWindow("网络连接", 200, 100, false);

            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        public static void ShowWaiting()
        {
            if (__Hotfix0_ShowWaiting != null)
            {
                __Hotfix0_ShowWaiting();
                return;
            }

            // The alpha is saved before it can be changed below, so Close restores the value from
            // before the dialog.
            ins.originAlpha = ClientGUI.Ins.BlackAlpha;
            ins.msg = "连接中...";
            ins.showClose = false;

            // The backdrop is dimmed to 0.2 only when the main GUI isn't showing.
            if (!ClientGUI.Ins.ShowGUI)
            {
                ClientGUI.Ins.BlackAlpha = 0.2f;
            }

            // The waiting dialog passes true here, while OnError passes false.
            ClientGUI.Ins.ShowWindow(ins, true);
        }

        public static void CloseWaiting()
        {
            if (__Hotfix0_CloseWaiting != null)
            {
                __Hotfix0_CloseWaiting();
                return;
            }

            // The instance Close restores the backdrop alpha as well as closing the window.
            ins.Close();
        }

        public static void OnError(string errMsg)
        {
            if (__Hotfix0_OnError != null)
            {
                __Hotfix0_OnError(errMsg);
                return;
            }

            ins.originAlpha = ClientGUI.Ins.BlackAlpha;
            ins.msg = errMsg;
            ins.showClose = true;

            if (!ClientGUI.Ins.ShowGUI)
            {
                ClientGUI.Ins.BlackAlpha = 0.2f;
            }

            ClientGUI.Ins.ShowWindow(ins, false);
        }

        private void Close()
        {
            if (__Hotfix0_Close != null)
            {
                __Hotfix0_Close(this);
                return;
            }

            // The alpha is restored before the window closes.
            ClientGUI.Ins.BlackAlpha = originAlpha;
            ClientGUI.Ins.CloseWindow(this);
        }

        private void Awake()
        {
            if (__Hotfix0_Awake != null)
            {
                __Hotfix0_Awake(this);
                return;
            }

            ins = this;
        }

        private void Start()
        {
            if (__Hotfix0_Start != null)
            {
                __Hotfix0_Start(this);
                return;
            }

            Client.Network.OnShowWaiting += ShowWaiting;
            Client.Network.OnCloseWaiting += CloseWaiting;
        }

        /// <summary>
        /// Lays out the dialog body with GUILayout: a 20-pixel gap, then the message centred at
        /// font size 20. In error mode it also adds a close button pushed to the bottom by flexible
        /// space.
        /// </summary>
        private void WinFunc()
        {
            if (__Hotfix0_WinFunc != null)
            {
                __Hotfix0_WinFunc(this);
                return;
            }

            // Copies the skin's label style, so changing the alignment and font size doesn't alter
            // the shared label style.
            var gs = new UnityEngine.GUIStyle(UnityEngine.GUI.skin.label);

            gs.alignment = UnityEngine.TextAnchor.MiddleCenter;
            gs.fontSize = 20;

            UnityEngine.GUILayout.Space(20);
            UnityEngine.GUILayout.Label(msg, gs);

            if (showClose)
            {
                UnityEngine.GUILayout.FlexibleSpace();

                if (UnityEngine.GUILayout.Button("关闭"))
                {
                    Close();
                }
            }
        }
    }
}
#pragma warning restore 184
