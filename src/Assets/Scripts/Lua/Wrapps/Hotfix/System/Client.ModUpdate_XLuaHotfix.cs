/*
 * The client's startup update check runs through XPlugin's UpdateManager, and this module
 * implements its listener to report progress and errors on the update UI. DoUpdate saves the
 * completion callback in OnEndUpdate, shows the load screen and calls CheckUpdate with this module
 * as the listener. UpdateManager then calls back into the pass, main-update, patch, download,
 * verify or error handlers. A passed check runs a coroutine that applies the Lua hotfix and then
 * either invokes OnEndUpdate or starts login. The retry buttons rerun DoUpdate with the saved
 * callback. Accepting a main update sets a flag so that resuming the app reruns the check. Each
 * member first defers to its static hook delegate when one is set.
 */
#pragma warning disable 184
using System;

namespace GameClient
{
    public class ModUpdate : ClientModule, global::XPlugin.Update.IUpdateListener
    {
        /// <summary>
        /// Completion callback kept across retries so every rerun of DoUpdate reports to the same
        /// caller. PassUpdateEnumerator clears it after invoking it.
        /// </summary>
        private global::System.Action<System.Boolean> OnEndUpdate;
        /// <summary>
        /// Set only by OnMainUpdateConfirm and cleared by DoUpdate. It marks that the player left
        /// to install a main update.
        /// </summary>
        private bool isTryToMainUpdate;

        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        private static XLua.__Gen_Hotfix_Delegate8 __Hotfix0_get_CurrentVersion;
        private static XLua.__Gen_Hotfix_Delegate8 __Hotfix0_get_CacheRootPath;
        private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_OnApplicationPause;
        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_DoUpdate;
        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_OnPassUpdate;
        private static XLua.__Gen_Hotfix_Delegate27 __Hotfix0_PassUpdate;
        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_OnFindMainUpdate;
        private static XLua.__Gen_Hotfix_Delegate152 __Hotfix0_OnFindPatchUpdate;
        private static XLua.__Gen_Hotfix_Delegate153 __Hotfix0_OnPatchDownloadProgress;
        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_OnPatchDownloadFail;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnPatchDownloadFinish;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnVerifyStart;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnVerifyFail;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnVerifySuccess;
        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_OnError;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnMainUpdateConfirm;

        private static XLua.__Gen_Hotfix_Delegate64 __Hotfix0_OnPatchUpdateConfirm;

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnPatchDownloadRetry;

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnErrorRetry;
        private static XLua.__Gen_Hotfix_Delegate64 __Hotfix0_OnErrorQuit;
        private static XLua.__Gen_Hotfix_Delegate64 __Hotfix0_OnLogoutQuit;

        public ModUpdate()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        public string CurrentVersion
        {
            get
            {
                if (__Hotfix0_get_CurrentVersion != null)
                {
                    return __Hotfix0_get_CurrentVersion(this);
                }

                // Joins the configured version with the patch code. For example, Version "1.2" and
                // PatchVersionCode 5 give "1.2.5".
                return Client.Config.Version + "." + XPlugin.Update.UpdateManager.Ins.PatchVersionCode.ToString();
            }
        }

        public string CacheRootPath
        {
            get
            {
                if (__Hotfix0_get_CacheRootPath != null)
                {
                    return __Hotfix0_get_CacheRootPath(this);
                }

                // Editors cache under Library next to the project, and standalone players cache
                // inside their data folder. iOS and Android use the persistent data path. Web
                // players and any platform not listed get an empty string.
                switch (UnityEngine.Application.platform)
                {
                    case UnityEngine.RuntimePlatform.WindowsEditor:
                    case UnityEngine.RuntimePlatform.OSXEditor:
                        {
                            return UnityEngine.Application.dataPath + "/../Library/cache/";
                        }
                    case UnityEngine.RuntimePlatform.OSXPlayer:
                    case UnityEngine.RuntimePlatform.WindowsPlayer:
                    case UnityEngine.RuntimePlatform.LinuxPlayer:
                        {
                            return UnityEngine.Application.dataPath + "/cache/";
                        }
                    case UnityEngine.RuntimePlatform.OSXWebPlayer:
                    case UnityEngine.RuntimePlatform.WindowsWebPlayer:
                        {
                            return string.Empty;
                        }
                    case UnityEngine.RuntimePlatform.IPhonePlayer:
                        {
                            return UnityEngine.Application.persistentDataPath + "/cache/";
                        }
                    case UnityEngine.RuntimePlatform.Android:
                        {
                            return UnityEngine.Application.persistentDataPath + "/cache/";
                        }
                }

                return string.Empty;
            }
        }

        private void OnApplicationPause(System.Boolean pauseStatus)
        {
            if (__Hotfix0_OnApplicationPause != null)
            {
                __Hotfix0_OnApplicationPause(this, pauseStatus);
                return;
            }

            // The check reruns only when the app resumes (pauseStatus false) after a main update
            // was accepted.
            if (!pauseStatus && isTryToMainUpdate)
            {
                DoUpdate(OnEndUpdate);
            }
        }

        public void DoUpdate(global::System.Action<System.Boolean> OnDone = null)
        {
            if (__Hotfix0_DoUpdate != null)
            {
                __Hotfix0_DoUpdate(this, OnDone);
                return;
            }

            // With updates ignored, success is reported at once, without touching the UI, the flag
            // or OnEndUpdate.
            if (Client.Config.IgnoreUpdate)
            {
                if (OnDone != null)
                {
                    OnDone(true);
                }

                return;
            }

            // Cleared here so later resumes don't retrigger the check until a main update is
            // accepted again.
            isTryToMainUpdate = false;

            //显示加载页面
            UI.LoadRootController.instance.ShowLoad(UI.LoadType.UpdatePregress, true);

            UI.UpdateUIManager.SetUpdateProgress("正在检查服务器配置...");

            // Stored before the check starts so the callbacks can reach it. A null OnDone makes
            // the pass path start login instead.
            OnEndUpdate = OnDone;

            // Device and distribution details sent to the update server along with the check.
            var param = new System.Collections.Generic.Dictionary<object, object>
            {
                {"User",Client.Config.DeviceID},
                {"Platform",Client.Config.Platform},
                {"Channel",Client.Config.Channel},
                {"Access",Client.Config.Access}
            };

            if (Client.Config.IsLogEnable)
                UnityEngine.Debug.Log("[Client] Check Update URL=" + Client.Config.UpdateURL);

            // This module is passed as the listener, which is how UpdateManager reaches the
            // callback methods below.
            XPlugin.Update.UpdateManager.Ins.CheckUpdate(Client.Config.VersionCode, Client.Config.UpdateURL, param, this);
        }

        public void OnPassUpdate(global::XPlugin.Data.Json.JObject info)
        {
            if (__Hotfix0_OnPassUpdate != null)
            {
                __Hotfix0_OnPassUpdate(this, info);
                return;
            }

            // When info is null, IsInReview keeps its earlier value. When the key is absent, false
            // is passed to OptBool as the fallback.
            if (info != null)
            {
                Client.Config.IsInReview = info["IsInReview"].OptBool(false);
            }

            // The last steps run as a coroutine so the "entering game" progress can show for a
            // short wait first.
            StartCoroutine(PassUpdate());
        }

        [global::System.Diagnostics.DebuggerHidden]
        private System.Collections.IEnumerator PassUpdate()
        {
            if (__Hotfix0_PassUpdate != null)
            {
                return __Hotfix0_PassUpdate(this);
            }

            // Hand-written iterator. The owner reference lets it read and clear this module's
            // OnEndUpdate.
            var enumerator = new PassUpdateEnumerator();
            enumerator.owner = this;
            return enumerator;
        }

        public void OnFindMainUpdate(string info)
        {
            if (__Hotfix0_OnFindMainUpdate != null)
            {
                __Hotfix0_OnFindMainUpdate(this, info);
                return;
            }

            if (Client.Config.IsLogEnable)
                UnityEngine.Debug.Log("[Client] Find Main Update!");

            UI.UpdateUIManager.SetUpdateProgress("检查到大版本更新，请安装最新游戏包...");
            // "Update" calls OnMainUpdateConfirm, and "Cancel" has no handler.
            UI.UpdateUIManager.ShowError(info, "更新", OnMainUpdateConfirm, "取消", null);
        }

        public void OnFindPatchUpdate(string info, float size)
        {
            if (__Hotfix0_OnFindPatchUpdate != null)
            {
                __Hotfix0_OnFindPatchUpdate(this, info, size);
                return;
            }

            if (Client.Config.IsLogEnable)
                UnityEngine.Debug.Log("[Client] Find Patch Update!");

            // On Wi-Fi or in TV mode the patch download starts without a prompt. Otherwise the
            // player confirms after seeing the size, for example a size of 1536 appended as
            // "1536KB".
            if (SDKManager.IsWifi() || Client.Config.IsTVMode)
            {
                XPlugin.Update.UpdateManager.Ins.GotoPatchUpdate();
                return;
            }

            UI.UpdateUIManager.ShowError(info + "，补丁大小:" + size + "KB", "更新", OnPatchUpdateConfirm, "取消", null);
        }

        public void OnPatchDownloadProgress(string patchName, float currentProgress, int currentPatch, int totalPatch)
        {
            if (__Hotfix0_OnPatchDownloadProgress != null)
            {
                __Hotfix0_OnPatchDownloadProgress(this, patchName, currentProgress, currentPatch, totalPatch);
                return;
            }

            if (Client.Config.IsLogEnable)
                UnityEngine.Debug.Log("[Client] Download Patch:" + patchName + " Progress:" + currentProgress + " Count:" + currentPatch + "/" + totalPatch);

            // The progress is shown as a percentage with the patch count, for example 0.5 for
            // patch 2 of 3 shows a "P"-formatted 0.5 followed by "(2/3)". The raw value also
            // drives the bar.
            UI.UpdateUIManager.SetUpdateProgress("下载补丁:" + currentProgress.ToString("P") + "(" + currentPatch + "/" + totalPatch + ")", currentProgress);
        }

        public void OnPatchDownloadFail(string error)
        {
            if (__Hotfix0_OnPatchDownloadFail != null)
            {
                __Hotfix0_OnPatchDownloadFail(this, error);
                return;
            }

            if (Client.Config.IsLogEnable)
                UnityEngine.Debug.LogError("Patch Download Fail : " + error);

            // "Retry" reruns the whole check through DoUpdate, not just the failed download.
            UI.UpdateUIManager.ShowError("更新补丁下载失败，请重试！", "重试", OnPatchDownloadRetry, "取消", null);
        }

        public void OnPatchDownloadFinish()
        {
            if (__Hotfix0_OnPatchDownloadFinish != null)
            {
                __Hotfix0_OnPatchDownloadFinish(this);
                return;
            }

            UI.UpdateUIManager.SetUpdateProgress("下载补丁完成...", 1);
        }

        public void OnVerifyStart()
        {
            if (__Hotfix0_OnVerifyStart != null)
            {
                __Hotfix0_OnVerifyStart(this);
                return;
            }

            UI.UpdateUIManager.SetUpdateProgress("验证更新内容...", 0.5f);
        }

        public void OnVerifyFail()
        {
            if (__Hotfix0_OnVerifyFail != null)
            {
                __Hotfix0_OnVerifyFail(this);
                return;
            }

            UI.UpdateUIManager.SetUpdateProgress("验证失败，重新尝试下载...", 1);
            // A failed verification goes straight back to downloading the patch, without asking
            // the player.
            XPlugin.Update.UpdateManager.Ins.GotoPatchUpdate();
        }

        public void OnVerifySuccess()
        {
            if (__Hotfix0_OnVerifySuccess != null)
            {
                __Hotfix0_OnVerifySuccess(this);
                return;
            }

            UI.UpdateUIManager.SetUpdateProgress("验证更新内容通过...", 1);
        }

        public void OnError(global::XPlugin.Common.ErrorCode code)
        {
            if (__Hotfix0_OnError != null)
            {
                __Hotfix0_OnError(this, code);
                return;
            }

            if (Client.Config.IsLogEnable)
                UnityEngine.Debug.LogError("[Client] Update Error Code:" + code.Code + " Desc:" + code.Desc);

            // Retry, Tip and Notify offer retry or quit. Logout's retry button calls OnLogoutQuit,
            // which quits. Any other type shows no dialog.
            switch (code.Type)
            {
                case XPlugin.Common.ErrorCodeType.Retry:
                case XPlugin.Common.ErrorCodeType.Tip:
                case XPlugin.Common.ErrorCodeType.Notify:
                    UI.UpdateUIManager.ShowError(code.Info, "重试", OnErrorRetry, "退出", OnErrorQuit);
                    break;
                case XPlugin.Common.ErrorCodeType.Logout:
                    UI.UpdateUIManager.ShowError(code.Info, "重试", OnLogoutQuit, "取消", null);
                    break;
            }
        }

        private void OnMainUpdateConfirm()
        {
            if (__Hotfix0_OnMainUpdateConfirm != null)
            {
                __Hotfix0_OnMainUpdateConfirm(this);
                return;
            }

            // The flag is set before handing off to the main update, so OnApplicationPause reruns
            // the check when the player returns.
            isTryToMainUpdate = true;
            XPlugin.Update.UpdateManager.Ins.GoToMainUpdate();
        }

        private static void OnPatchUpdateConfirm()
        {
            if (__Hotfix0_OnPatchUpdateConfirm != null)
            {
                __Hotfix0_OnPatchUpdateConfirm();
                return;
            }

            XPlugin.Update.UpdateManager.Ins.GotoPatchUpdate();
        }

        private void OnPatchDownloadRetry()
        {
            if (__Hotfix0_OnPatchDownloadRetry != null)
            {
                __Hotfix0_OnPatchDownloadRetry(this);
                return;
            }

            // Reuses the stored callback so the original caller still gets the result after the
            // retry.
            DoUpdate(OnEndUpdate);
        }

        private void OnErrorRetry()
        {
            if (__Hotfix0_OnErrorRetry != null)
            {
                __Hotfix0_OnErrorRetry(this);
                return;
            }

            DoUpdate(OnEndUpdate);
        }

        /// <summary>
        /// Quits the application.
        /// </summary>
        private static void OnErrorQuit()
        {
            if (__Hotfix0_OnErrorQuit != null)
            {
                __Hotfix0_OnErrorQuit();
                return;
            }

            UnityEngine.Application.Quit();
        }

        /// <summary>
        /// Bound to the button labelled retry for logout errors, but it quits the application.
        /// </summary>
        private static void OnLogoutQuit()
        {
            if (__Hotfix0_OnLogoutQuit != null)
            {
                __Hotfix0_OnLogoutQuit();
                return;
            }

            UnityEngine.Application.Quit();
        }

        /// <summary>
        /// Two-step state machine. State 0 shows the final progress, yields a 0.25-second wait and
        /// moves to state 1. State 1 finishes the update and returns false. State -1, or any other
        /// value, ends at once.
        /// </summary>
        private sealed class PassUpdateEnumerator : System.Collections.IEnumerator, System.IDisposable, System.Collections.Generic.IEnumerator<object>
        {
            private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
            private static XLua.__Gen_Hotfix_Delegate10 __Hotfix0_MoveNext;
            private static XLua.__Gen_Hotfix_Delegate37 __Hotfix0_get_GenericCurrent;
            private static XLua.__Gen_Hotfix_Delegate37 __Hotfix0_get_Current;
            private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Dispose;
            private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Reset;
            internal ModUpdate owner;

            internal object current;

            internal bool disposing;

            internal int state;
            [global::System.Diagnostics.DebuggerHidden]
            public PassUpdateEnumerator()
            {
                if (_c__Hotfix0_ctor != null)
                {
                    _c__Hotfix0_ctor(this);
                }
            }

            public bool MoveNext()
            {
                if (__Hotfix0_MoveNext != null)
                {
                    return __Hotfix0_MoveNext(this);
                }

                // The state is set to -1 before the switch, so an exception thrown inside a step
                // leaves the iterator finished rather than repeating that step.
                uint pc = (uint)this.state; this.state = -1;
                switch (pc)
                {
                    case 0U:
                        {
                            UI.UpdateUIManager.SetUpdateProgress("正在进入游戏...", 1);

                            current = new UnityEngine.WaitForSeconds(0.25f);
                            // If Dispose ran, the state stays -1, so the next MoveNext ends the
                            // iteration instead of running step 1.
                            if (!disposing)
                            {
                                state = 1;
                            }
                            return true;
                        }

                    case 1U:
                        {
                            if (Client.Config.IsLogEnable)
                            {
                                UnityEngine.Debug.Log("[Client] Pass Update!");
                            }

                            // The Lua hotfix is applied before the version display refreshes and
                            // before control goes back to the caller or to login.
                            Client.ModLua.DoHotFix();
                            UI.HomePage.Instance.SetVersionDisplay();
                            if (owner.OnEndUpdate != null)
                            {
                                owner.OnEndUpdate(true);
                                // Cleared after the call so the callback fires only once. A later
                                // DoUpdate without a callback then falls back to StartLogin.
                                owner.OnEndUpdate = null;
                            }
                            else
                            {
                                LoginManager.Ins.StartLogin();
                            }
                            state = -1;
                            break;
                        }

                    default:
                        {
                            return false;
                        }
                }

                return false;
            }

            /// <summary>
            /// Both Current getters return the same field, holding the wait object yielded by step
            /// 0.
            /// </summary>
            object System.Collections.Generic.IEnumerator<object>.Current
            {
                [global::System.Diagnostics.DebuggerHidden]
                get
                {
                    if (__Hotfix0_get_GenericCurrent != null)
                    {
                        return __Hotfix0_get_GenericCurrent(this);
                    }

                    return current;
                }
            }

            object System.Collections.IEnumerator.Current
            {
                [global::System.Diagnostics.DebuggerHidden]
                get
                {
                    if (__Hotfix0_get_Current != null)
                    {
                        return __Hotfix0_get_Current(this);
                    }

                    return current;
                }
            }

            [global::System.Diagnostics.DebuggerHidden]
            public void Dispose()
            {
                if (__Hotfix0_Dispose != null)
                {
                    __Hotfix0_Dispose(this);
                    return;
                }

                // Marks the iterator finished, so any later MoveNext returns false.
                disposing = true;
                state = -1;
            }

            [global::System.Diagnostics.DebuggerHidden]
            public void Reset()
            {
                if (__Hotfix0_Reset != null)
                {
                    __Hotfix0_Reset(this);
                    return;
                }

                // The iterator can't be rewound. A new PassUpdate call is needed to run it again.
                throw new global::System.NotSupportedException();
            }
        }
    }
}
#pragma warning restore 184
