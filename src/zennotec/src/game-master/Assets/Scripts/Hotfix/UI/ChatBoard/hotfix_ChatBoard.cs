using GameClient;
using System.Runtime.CompilerServices;
using UnityEngine;
using XLua;

namespace UI
{
    [Hotfix]
    public class ChatBoard : MonoBehaviour
    {
        public static ChatBoard instance;
        public UIToggle[] toggles;
        public PersonalChat personal;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hitfix0_ctor;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hitfix0_Awake;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate5 __Hitfix0_ShowChat;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hitfix0_OnEnable;

        public ChatBoard()
        {
            if (_c__Hitfix0_ctor != null)
            {
                _c__Hitfix0_ctor(this);
            }
        }

        private void Awake()
        {
            if (__Hitfix0_Awake != null)
            {
                __Hitfix0_Awake.Invoke(this);
            }
            else
            {
                ChatBoard.instance = this;
            }
        }

        public void ShowChat(int index)
        {
            if (__Hitfix0_ShowChat != null)
            {
                __Hitfix0_ShowChat.Invoke(this, index);
            }
            else
            {
                for (int i = 0; i < this.toggles.Length; i++)
                {
                    this.toggles[i].Set(false);
                }
                this.toggles[index].Set(true);
            }
        }

        private void OnEnable()
        {
            if (__Hitfix0_OnEnable != null)
            {
                __Hitfix0_OnEnable.Invoke(this);
            }
            else
            {
                this.ShowChat(UIInfo.ShowChatWindowIndex);
            }
        }
    }
}
