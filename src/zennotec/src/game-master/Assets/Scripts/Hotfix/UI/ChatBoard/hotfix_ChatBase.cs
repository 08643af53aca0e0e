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
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hitfix0_ctor;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate9 __Hitfix0_SendMsg;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate233 __Hitfix0_GetSystemFunc;

        protected ChatBase()
        {
            if (_c__Hitfix0_ctor != null)
            {
                _c__Hitfix0_ctor(this);
            }
        }

        public virtual void SendMsg(string msg)
        {
            if (__Hitfix0_SendMsg != null)
            {
                __Hitfix0_SendMsg.Invoke(this, msg);
            }
        }

        public virtual SystemFunc GetSystemFunc()
        {
            if (__Hitfix0_GetSystemFunc != null)
            {
                return __Hitfix0_GetSystemFunc.Invoke(this);
            }
            return Client.Chat.GetFunc();
        }
    }
}
