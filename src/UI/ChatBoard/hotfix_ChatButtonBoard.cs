/*
 * Shows a compact chat preview on the main screen. While enabled, it listens for public chat
 * messages and for the chat notify mark, and fills its labels with the three latest public
 * messages. It fades the preview in and toggles a red point. ShowChatButton opens the full chat
 * menu on the first tab with no personal chat target. OnEnable and OnDisable must stay paired so
 * that both listeners are removed while the object is hidden. Each method defers to its XLua
 * hotfix delegate when one is set.
 */
using GameClient;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using XLua;

namespace UI
{
    [Hotfix]
    public class ChatButtonBoard : MonoBehaviour
    {
        public UILabel[] labText;
        public UITable table;
        public UITweener tweAlpha;
        public GameObject redPoint;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnDisable;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_SetRedPoint;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate275 __Hotfix0_ShowNewMsg;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_ShowChatButton;

        public ChatButtonBoard()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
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
                Client.EventMgr.AddListener(EventEnum.Chat_OnPublicMsg, new Action<EventEnum, object[]>(this.ShowNewMsg));
                Client.Chat.NotifyMark.OnChange += new Action<bool>(this.SetRedPoint);
            }
        }

        private void OnDisable()
        {
            if (__Hotfix0_OnDisable != null)
            {
                __Hotfix0_OnDisable.Invoke(this);
            }
            else
            {
                // The notify mark handler is removed with a fresh delegate, which equals the one
                // added because delegate equality compares both target and method.
                Client.EventMgr.RemoveListener(EventEnum.Chat_OnPublicMsg, new Action<EventEnum, object[]>(this.ShowNewMsg));
                Client.Chat.NotifyMark.OnChange -= new Action<bool>(this.SetRedPoint);
            }
        }

        private void SetRedPoint(bool isShow)
        {
            if (__Hotfix0_SetRedPoint != null)
            {
                __Hotfix0_SetRedPoint.Invoke(this, isShow);
            }
            else
            {
                this.redPoint.SetActive(isShow);
            }
        }

        private void ShowNewMsg(EventEnum e = EventEnum.Chat_OnPublicMsg, object[] obj = null)
        {
            if (__Hotfix0_ShowNewMsg != null)
            {
                __Hotfix0_ShowNewMsg.Invoke(this, e, obj);
            }
            else if (e == EventEnum.Chat_OnPublicMsg)
            {
                // Requests the 3 latest messages. Labels beyond the count returned are cleared,
                // and any label past the third is always blank.
                List<ChatMsg> latestMsg = Client.Chat.PublicChat.GetLatestMsg(3);
                for (int i = 0; i < this.labText.Length; i++)
                {
                    if (i < latestMsg.Count)
                    {
                        int level = latestMsg[i].Player.VIPLevel.Level;
                        // A VIP level of 0 gives an empty colored prefix, while level 5 gives V5.
                        // The colored nickname, a time from CommonUtil.GetSingleTime and the
                        // message follow, for example V5name(time):hello.
                        this.labText[i].text = UIData.ColorText((level == 0) ? string.Empty : ("V" + level), "[ff9600]");
                        UILabel label = this.labText[i];
                        label.text = label.text + UIData.ColorText(latestMsg[i].Player.Nickname, "[21aef3]") + "(" + CommonUtil.GetSingleTime(latestMsg[i].Time.GetTimeSpan()) + "):";
                        this.labText[i].text = this.labText[i].text + latestMsg[i].Msg;
                    }
                    else
                    {
                        this.labText[i].text = string.Empty;
                    }
                }
                // The table is repositioned and the fade is replayed from the start only when at
                // least one message exists. With none, the labels are cleared without animation.
                if (latestMsg.Count > 0)
                {
                    this.table.repositionNow = true;
                    this.tweAlpha.ResetToBeginning();
                    this.tweAlpha.PlayForward();
                }
            }
        }

        public void ShowChatButton()
        {
            if (__Hotfix0_ShowChatButton != null)
            {
                __Hotfix0_ShowChatButton.Invoke(this);
            }
            else
            {
                // Resets the chat target state before opening the menu, so ChatBoard's OnEnable
                // selects tab 0 and no personal chat is preset.
                UIInfo.ShowChatWindowIndex = 0;
                UIInfo.IsAssignPersonalChat = false;
                UIInfo.ShowChatPlayerInfo = null;
                MenuRootController.instance.ShowMenu(MenuType.Chat, false, 1);
            }
        }
    }
}
