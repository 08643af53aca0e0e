/*
 * A friend-search window that fills its player list from two server queries, each answered through
 * a callback that ends in SetListData. One query returns random suggestions and the other searches
 * by the typed nickname or ID. Enabling the window shows the player's own ID and loads suggestions
 * when the input label is empty, and disabling it clears the list. Typed text must be non-empty
 * and pass the word filter before a search request is sent. Each method defers to its static XLua
 * hook when one is set.
 */
using GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;
namespace UI
{
    public class FindFriendWindow : MonoBehaviour
    {
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public UIInput input;
        public UILabel labInput;
        public UILabel labMyId;
        public AdvenceListContent playerList;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnDisable;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_FindRandomList;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_FindFriendList;
        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_SetListData;
        private static XLua.__Gen_Hotfix_Delegate299 __Hotfix0_OnFindRandomResult;
        private static XLua.__Gen_Hotfix_Delegate299 __Hotfix0_OnFindFriendResult;
        public FindFriendWindow()
        {
            if (FindFriendWindow._c__Hotfix0_ctor != null)
            {
                FindFriendWindow._c__Hotfix0_ctor.Invoke(this);
            }
        }
        private void OnEnable()
        {
            if (FindFriendWindow.__Hotfix0_OnEnable != null)
            {
                FindFriendWindow.__Hotfix0_OnEnable.Invoke(this);
                return;
            }
            // Only an empty box loads suggestions. If text is left over from an earlier visit, the
            // list, which OnDisable cleared, stays empty until a new search runs.
            if (string.IsNullOrEmpty(this.labInput.text))
            {
                this.FindRandomList();
            }
            this.labMyId.text = Client.Me.PlayerID.ToString();
        }
        private void OnDisable()
        {
            if (FindFriendWindow.__Hotfix0_OnDisable != null)
            {
                FindFriendWindow.__Hotfix0_OnDisable.Invoke(this);
                return;
            }
            this.playerList.ClearData();
        }
        public void FindRandomList()
        {
            if (FindFriendWindow.__Hotfix0_FindRandomList != null)
            {
                FindFriendWindow.__Hotfix0_FindRandomList.Invoke(this);
                return;
            }
            Client.Friend.FindRandom(new Action<bool, List<PlayerInfo>>(this.OnFindRandomResult));
        }
        public void FindFriendList()
        {
            if (FindFriendWindow.__Hotfix0_FindFriendList != null)
            {
                FindFriendWindow.__Hotfix0_FindFriendList.Invoke(this);
                return;
            }
            // An empty query shows a tip asking for a nickname or ID and sends nothing.
            if (string.IsNullOrEmpty(this.labInput.text))
            {
                DialogRootController.instance.ShowTipDialog("请输入玩家昵称或ID");
                return;
            }
            bool flag = false;
            // Only the out flag is read here. A true flag blocks the search with a tip, and the
            // raw label text is what gets sent.
            Client.Words.Filter(this.labInput.text, out flag);
            if (flag)
            {
                DialogRootController.instance.ShowTipDialog("您输入的文字中包含敏感字符，请检查");
                return;
            }
            Client.Friend.FindFriend(this.labInput.text, new Action<bool, List<PlayerInfo>>(this.OnFindFriendResult));
        }
        private void SetListData(List<PlayerInfo> pList)
        {
            if (FindFriendWindow.__Hotfix0_SetListData != null)
            {
                FindFriendWindow.__Hotfix0_SetListData.Invoke(this, pList);
                return;
            }
            // The list control takes List<object>, so each PlayerInfo is added to a new object
            // list. An empty pList gives an empty list.
            List<object> list = new List<object>();
            foreach (PlayerInfo current in pList)
            {
                list.Add(current);
            }
            this.playerList.setData(list);
        }
        private void OnFindRandomResult(bool ret, List<PlayerInfo> pList)
        {
            if (FindFriendWindow.__Hotfix0_OnFindRandomResult != null)
            {
                FindFriendWindow.__Hotfix0_OnFindRandomResult.Invoke(this, ret, pList);
                return;
            }
            // A failed query changes nothing. On success, both the UIInput value and the label are
            // cleared before the suggestions are shown.
            if (ret)
            {
                this.input.value = string.Empty;
                this.labInput.text = string.Empty;
                this.SetListData(pList);
            }
        }
        private void OnFindFriendResult(bool ret, List<PlayerInfo> pList)
        {
            if (FindFriendWindow.__Hotfix0_OnFindFriendResult != null)
            {
                FindFriendWindow.__Hotfix0_OnFindFriendResult.Invoke(this, ret, pList);
                return;
            }
            // Unlike the random result, a successful search leaves the typed text in place, and a
            // failed one changes nothing.
            if (ret)
            {
                this.SetListData(pList);
            }
        }
    }
}
