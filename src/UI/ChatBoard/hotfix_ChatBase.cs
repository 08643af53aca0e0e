/*
 * Base class for chat views. SendMsg does nothing unless its XLua hotfix delegate is set, and
 * subclasses may override it. GetSystemFunc returns the chat feature's SystemFunc from Client.Chat
 * unless a hotfix delegate replaces it.
 */
using GameClient;
using System.Runtime.CompilerServices;
using UnityEngine;
using XLua;

namespace UI
{
    [Hotfix]
    public abstract class ChatBase : MonoBehaviour
    {
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_SendMsg;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate233 __Hotfix0_GetSystemFunc;

        protected ChatBase()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        public virtual void SendMsg(string msg)
        {
            if (__Hotfix0_SendMsg != null)
            {
                __Hotfix0_SendMsg.Invoke(this, msg);
            }
        }

        public virtual SystemFunc GetSystemFunc()
        {
            if (__Hotfix0_GetSystemFunc != null)
            {
                return __Hotfix0_GetSystemFunc.Invoke(this);
            }
            // The method is virtual, so a subclass can return a different function for its own
            // channel.
            return Client.Chat.GetFunc();
        }
    }
}
