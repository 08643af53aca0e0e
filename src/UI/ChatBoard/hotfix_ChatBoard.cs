/*
 * Chat window root that registers itself as the static instance on Awake. Each time it is enabled,
 * it switches its tab toggles to the index stored in UIInfo.ShowChatWindowIndex. ShowChat turns
 * every toggle off and then turns the requested one on. Each method defers to its XLua hotfix
 * delegate when one is set.
 */
using GameClient;
using System.Runtime.CompilerServices;
using UnityEngine;
using XLua;

namespace UI
{
    [Hotfix]
    public class ChatBoard : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so a board that awakes later replaces it.
        /// </summary>
        public static ChatBoard instance;
        public UIToggle[] toggles;
        public PersonalChat personal;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Awake;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate5 __Hotfix0_ShowChat;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable;

        public ChatBoard()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        private void Awake()
        {
            if (__Hotfix0_Awake != null)
            {
                __Hotfix0_Awake.Invoke(this);
            }
            else
            {
                ChatBoard.instance = this;
            }
        }

        public void ShowChat(int index)
        {
            if (__Hotfix0_ShowChat != null)
            {
                __Hotfix0_ShowChat.Invoke(this, index);
            }
            else
            {
                // Clearing all toggles first leaves exactly one on. An index outside the toggles
                // array throws.
                for (int i = 0; i < this.toggles.Length; i++)
                {
                    this.toggles[i].Set(false);
                }
                this.toggles[index].Set(true);
            }
        }

        private void OnEnable()
        {
            if (__Hotfix0_OnEnable != null)
            {
                __Hotfix0_OnEnable.Invoke(this);
            }
            else
            {
                this.ShowChat(UIInfo.ShowChatWindowIndex);
            }
        }
    }
}
