using UnityEngine;
using XLua;
namespace UI
{
    public class FriendBoard : MonoBehaviour
    {
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hitfix0_ctor;
        public static FriendBoard instance;
        public UIToggle[] toggles;
        private static XLua.__Gen_Hotfix_Delegate0 __Hitfix0_Awake;
        private static XLua.__Gen_Hotfix_Delegate0 __Hitfix0_OnEnable;
        private static XLua.__Gen_Hotfix_Delegate5 __Hitfix0_ShowChat;
        public FriendBoard()
        {
            if (FriendBoard._c__Hitfix0_ctor != null)
            {
                FriendBoard._c__Hitfix0_ctor.Invoke(this);
            }
        }
        private void Awake()
        {
            if (FriendBoard.__Hitfix0_Awake != null)
            {
                FriendBoard.__Hitfix0_Awake.Invoke(this);
                return;
            }
            FriendBoard.instance = this;
        }
        private void OnEnable()
        {
            if (FriendBoard.__Hitfix0_OnEnable != null)
            {
                FriendBoard.__Hitfix0_OnEnable.Invoke(this);
                return;
            }
            this.ShowChat(0);
        }
        public void ShowChat(int index)
        {
            if (FriendBoard.__Hitfix0_ShowChat != null)
            {
                FriendBoard.__Hitfix0_ShowChat.Invoke(this, index);
                return;
            }
            for (int i = 0; i < this.toggles.Length; i++)
            {
                this.toggles[i].Set(i == index);
            }
        }
    }
}
