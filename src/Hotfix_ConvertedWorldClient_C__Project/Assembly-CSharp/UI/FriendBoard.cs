/*
 * The friend panel's tab switcher, which keeps a static instance so other code can call ShowChat.
 * Enabling the panel resets it to tab 0. ShowChat turns on the toggle at the given index and turns
 * every other one off, so an index outside the array leaves all toggles off. Each method defers to
 * its XLua hook when one is set.
 */
using UnityEngine;
using XLua;
namespace UI
{
    public class FriendBoard : MonoBehaviour
    {
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public static FriendBoard instance;
        public UIToggle[] toggles;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Awake;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable;
        private static XLua.__Gen_Hotfix_Delegate5 __Hotfix0_ShowChat;
        public FriendBoard()
        {
            if (FriendBoard._c__Hotfix0_ctor != null)
            {
                FriendBoard._c__Hotfix0_ctor.Invoke(this);
            }
        }
        private void Awake()
        {
            if (FriendBoard.__Hotfix0_Awake != null)
            {
                FriendBoard.__Hotfix0_Awake.Invoke(this);
                return;
            }
            FriendBoard.instance = this;
        }
        private void OnEnable()
        {
            if (FriendBoard.__Hotfix0_OnEnable != null)
            {
                FriendBoard.__Hotfix0_OnEnable.Invoke(this);
                return;
            }
            this.ShowChat(0);
        }
        public void ShowChat(int index)
        {
            if (FriendBoard.__Hotfix0_ShowChat != null)
            {
                FriendBoard.__Hotfix0_ShowChat.Invoke(this, index);
                return;
            }
            for (int i = 0; i < this.toggles.Length; i++)
            {
                this.toggles[i].Set(i == index);
            }
        }
    }
}
