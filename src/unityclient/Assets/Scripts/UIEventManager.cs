/*
 * Turns client events and menu transitions into queued tips, dialogs and sounds on the main
 * screen. Start hooks three MainNGUIController events: returning to or showing the idle main menu
 * starts a delayed check, which opens at most one pending activity popup through ShowActivityOnce
 * and then fires the one-shot OnShowMain callbacks. RegisterListener routes friend, guild, chat,
 * broadcast, unlock, VIP and gift-box events to handlers that append text to UIInfo.ShowMsgTipList
 * or open dialogs. It also schedules the world boss reminder and the next-day activity query. The
 * hasShow flags carry popup progress across calls until Reset clears them.
 */
using GameClient;
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

namespace UI
{
    // 因为使用延迟弹出，且收到活动通知时可能不会立即触发弹框
    // 需要保存要显示的弹框的类型以防止重复弹出
    // 此处还会控制关键弹框的显示时机
    // 该类的逻辑和外部依赖很强，需要及时修改，防止出现BUG
    // 此类还可处理系统/玩家的重要事件
    public class UIEventManager : MonoBehaviour
    {

        /// <summary>
        /// Assigned in Awake, so it refers to whichever instance woke most recently.
        /// </summary>
        public static UIEventManager instance;

        /// <summary>
        /// One-shot callbacks run by OnShowAnnouncement the next time the idle main menu is
        /// reached, then cleared; handlers added afterwards wait for the following visit.
        /// </summary>
        public Action OnShowMain;

        /// <summary>
        /// Each flag marks one popup step in ShowActivityOnce as done so it is skipped on later
        /// calls; Reset sets them all back to false.
        /// </summary>
        private bool hasShowFirstRecharge;
        private bool hasShowSignIn;
        private bool hasShowNormal;
        private bool hasShowScancode;
        private bool hasShowNotice;

        /// <summary>
        /// Colours passed to UIData.ColorText to highlight player names, guild duties and guild
        /// names in tip messages.
        /// </summary>
        public Color32 NameColor = Color.green;
        public Color32 DutyColor = Color.yellow;
        public Color32 GuildColor = Color.blue;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            // Subscriptions made here are removed in OnDestroy, which also needs
            // MainNGUIController.Instance to still be reachable at that point.
            MainNGUIController.Instance.AfterShow += OnShowMenu;
            MainNGUIController.Instance.OnShow += OnShowMenuAudio;
            MainNGUIController.Instance.OnBack += OnBackMenu;
        }

        void OnDestroy()
        {
            MainNGUIController.Instance.AfterShow -= OnShowMenu;
            MainNGUIController.Instance.OnShow -= OnShowMenuAudio;
            MainNGUIController.Instance.OnBack -= OnBackMenu;
            // Drops any callbacks that never got to run.
            OnShowMain = null;
        }

        private void OnShowMenu(MainNGUIType last, MainNGUIType now)
        {
            // Only the bare main menu with no dialog on top starts the popup check. OnBackMenu
            // applies the same test, so both arriving at and returning to the main menu trigger
            // it.
            if (now.dialog == DialogType.None)
            {
                switch (now.menu)
                {
                    case MenuType.Main:
                        StartCoroutine(OnShowAnnouncement());
                        break;
                }
            }
        }

        private void OnBackMenu(MainNGUIType last, MainNGUIType now)
        {
            if (now.dialog == DialogType.None)
            {
                switch (now.menu)
                {
                    case MenuType.Main:
                        StartCoroutine(OnShowAnnouncement());
                        break;
                }
            }
        }

        private void OnShowMenuAudio(MainNGUIType last, MainNGUIType now)
        {
            // With no dialog open the sound is chosen by menu type, otherwise by dialog type;
            // menus and dialogs not listed play nothing.
            if (now.dialog == DialogType.None)
            {
                switch (now.menu)
                {
                    case MenuType.NormalStore:
                    case MenuType.ArenaStore:
                    case MenuType.MeleePVPStore:
                    case MenuType.ConquestStore:
                        AudioController.Instance.SetAudio(AudioName.Audio_Open_Store, false, AudioState.Play);
                        break;

                    case MenuType.Trials:
                    case MenuType.Treasure:
                        AudioController.Instance.SetAudio(AudioName.Audio_Open_Trial, false, AudioState.Play);
                        break;

                    case MenuType.Package:
                        AudioController.Instance.SetAudio(AudioName.Audio_Open_Bag, false, AudioState.Play);
                        break;
                }
            }
            else
            {
                switch (now.dialog)
                {
                    case DialogType.MailList:
                    case DialogType.Task:
                    case DialogType.DailyTask:
                    case DialogType.Guide:
                        AudioController.Instance.SetAudio(AudioName.Audio_Open_Normal, false, AudioState.Play);
                        break;
                }
            }
        }

        private IEnumerator OnShowAnnouncement()
        {
            // After the 0.1 second wait the UI is checked again, because another menu, a dialog or
            // the help overlay may have opened in the meantime; if so, nothing runs and OnShowMain
            // is kept for a later visit.
            yield return new WaitForSeconds(0.1f);
            if( HelpRootController.instance.IsShowing()
                || MainNGUIController.Instance.CurrentDialogType != DialogType.None
                ||  MainNGUIController.Instance.CurrentMenuType != MenuType.Main)
            { 
                yield break;
            } 

            // On the very first start no activity popup is shown, but OnShowMain still fires.
            if (!UIInfo.IsFirstStart)
            {
                ShowActivityOnce();
            }

            if (OnShowMain != null)
            {
                OnShowMain();
                // Cleared right after invoking, so every registered callback runs exactly once.
                OnShowMain = null;
            }
        }

        public void RegisterListener()
        {
            // The += subscriptions here and on OnShowMain are added again on every call to this
            // method.
            GameClient.Client.EventMgr.OnGetNewHero += MainNGUIController.Instance.GetNewHero;

            GameClient.Client.EventMgr.AddListener(EventEnum.System_NewFuncUnlocked, UnlockNewFunc);

            GameClient.Client.EventMgr.AddListener(EventEnum.Player_VIPLevelUp, OnVIPLevelUp);

            GameClient.Client.EventMgr.AddListener(EventEnum.Friend_OnDelete, FriendMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Friend_OnNewFriend, FriendMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Friend_OnReceiveSta, FriendMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Friend_OnRequest, FriendMsg);

            GameClient.Client.EventMgr.AddListener(EventEnum.Guild_OnAccept, GuildMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Guild_OnDutyChange, GuildMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Guild_OnKickout, GuildMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Guild_OnMasterChange, GuildMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Guild_OnMemberAccept, GuildMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Guild_OnMemberEnter, GuildMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Guild_OnMemberKickout, GuildMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Guild_OnMemberLeave, GuildMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Guild_OnRefuse, GuildMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Guild_OnRequest, GuildMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Guild_OnApplyMaster, GuildMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Guild_OnGuildBossOpen, GuildMsg);

            GameClient.Client.EventMgr.AddListener(EventEnum.Chat_OnGuildMsg, ChatMsg);
            GameClient.Client.EventMgr.AddListener(EventEnum.Chat_OnPrivateMsg, ChatMsg);

            GameClient.Client.EventMgr.AddListener(EventEnum.BroadCast_OnMsg, BroadcastMsg);

            GameClient.Client.EventMgr.AddListener(EventEnum.Item_GiftBox_Use, OnGetReward);

            // Fires at an absolute time, the start of the week plus the current world boss field's
            // open offset, not after a delay.
            Client.Timer.AddTimer(
                Client.System.WeekStart + Client.WorldBoss.GetCurrentField().OpenTime,
                WorldBossComingTip);
            // The purchase reward query runs on the first idle main-menu visit after registration;
            // a sound plays and the diamond info shows only when the query succeeds and a reward
            // was actually granted.
            OnShowMain += () =>
            {
                // 发起查询请求
                Client.IAP.GetReward((ret, getReward) =>
                {
                    if (ret && getReward)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Store_Buy, false, AudioState.Play);
                        UIInfo.ShowDiamondInfo();
                    }
                });
            };
            // 次日零点后延迟一段时间重新获取最新活动
            long delay = 
                DateTimeExt.GetDayStart(Client.System.NowTimeStamp) + 
                86400L + 
                Client.System.QueryActivityDelay;
            Client.Timer.AddTimer(delay, () =>
            {
                Client.Activity.QueryActivity(null);
            });
        }

        private void UnlockNewFunc(EventEnum eventEnum, params object[] args)
        {
            // Unlocks raised before the client has finished initialising are dropped rather than
            // queued.
            if (!Client.Ins.Inited)
            {
                return;
            }
            SystemFunc newSystemFunc = args[0] as SystemFunc;
            if (newSystemFunc == null)
            {
                return;
            }
            UIInfo.ShowNewFuncList.Add(newSystemFunc);
            // Only the step from an empty queue to one entry schedules the dialog; further unlocks
            // just join the list for the dialog to consume.
            if (UIInfo.ShowNewFuncList.Count == 1)
            {
                // Invoke with a zero delay runs ShowNewFunc on a later frame rather than inside
                // the event callback.
                Invoke("ShowNewFunc", 0);
            }
        }

        private void ShowNewFunc()
        {
            // Skips opening when the new-function tip is already the current dialog.
            if (MainNGUIController.Instance.CurrentDialogType != DialogType.NewFuncTip)
            {
                DialogRootController.instance.ShowDialog(DialogType.NewFuncTip);
            }
        }

        private void OnVIPLevelUp(EventEnum eventEnum, params object[] args)
        {
            if (!Client.Ins.Inited)
            {
                return;
            }
            // Stored for the VIPUp dialog to read as the level to display.
            UIInfo.ShowVIPIndex = (int)Client.Me.VIPLevel.Level;
            DialogRootController.instance.ShowDialog(DialogType.VIPUp);
        }

        private void FriendMsg(EventEnum e, params object[] obj)
        {
            // Friend events carry a FriendInfo in obj[0], except Friend_OnRequest, which carries a
            // FriendRequest; for Friend_OnReceiveSta obj[1] is the stamina amount.
            switch (e)
            {
                case EventEnum.Friend_OnDelete:
                    UIInfo.ShowMsgTipList.Add(string.Format("您与“{0}”已解除好友关系", ((FriendInfo)obj[0]).Nickname));
                    break;
                case EventEnum.Friend_OnNewFriend:
                    UIInfo.ShowMsgTipList.Add(string.Format("成功添加好友“{0}”", ((FriendInfo)obj[0]).Nickname));
                    break;
                case EventEnum.Friend_OnReceiveSta:
                    UIInfo.ShowMsgTipList.Add(string.Format("好友“{0}”向你赠送{1}点体力", ((FriendInfo)obj[0]).Nickname, (int)obj[1]));
                    break;
                case EventEnum.Friend_OnRequest:
                    UIInfo.ShowMsgTipList.Add(string.Format("“{0}”向你发送了好友请求", ((FriendRequest)obj[0]).Player.Nickname));
                    break;
            }
            // Runs for every event routed here, whether or not a message was added.
            TipRootController.instance.ShowTip(TipType.MsgTip);
        }

        private void GuildMsg(EventEnum e, params object[] obj)
        {
            // Argument positions differ by event: for accept and refuse, obj[1] is the guild name
            // and obj[2] the acting player; for duty changes, obj[1] is the member, obj[2] and
            // obj[3] the old and new duty, and obj[4] who changed it.
            switch (e)
            {
                case EventEnum.Guild_OnRequest:
                    UIInfo.ShowMsgTipList.Add(string.Format("{0}申请加入您的公会", UIData.ColorText(obj[0].ToString(), NameColor)));
                    break;
                case EventEnum.Guild_OnAccept:
                    UIInfo.ShowMsgTipList.Add(string.Format("您已被{0}同意加入公会{1}", UIData.ColorText(obj[2].ToString(), NameColor), UIData.ColorText(obj[1].ToString(), GuildColor)));
                    break;
                case EventEnum.Guild_OnDutyChange:
                    UIInfo.ShowMsgTipList.Add(string.Format("{0}的职位被{1}由{2}变更为{3}", UIData.ColorText(obj[1].ToString(), NameColor), UIData.ColorText(obj[4].ToString(), NameColor), UIData.ColorText(GuildCallBackMsg.GetGuildDutyName((GuildDuty)obj[2],false),DutyColor), UIData.ColorText(GuildCallBackMsg.GetGuildDutyName((GuildDuty)obj[3],false).ToString(),DutyColor)));
                    break;
                case EventEnum.Guild_OnKickout:
                    MenuType menuType = MainNGUIController.Instance.CurrentMenuType;
                    string menuStr = menuType.ToString();
                    // A case-sensitive substring test on the enum name, so any menu whose name
                    // contains "Guild" (for example GuildBoss) counts as a guild screen.
                    if (Regex.IsMatch(menuStr, "Guild"))
                    {
                        // Inside a guild screen the player gets a blocking error tip, and
                        // confirming it returns to the main menu, since the guild views no longer
                        // apply.
                        TipRootController.instance.ShowErrorTip(
                            string.Format("您被{0}踢出了公会{1}",
                                UIData.ColorText(obj[2].ToString(), NameColor),
                                UIData.ColorText(obj[1].ToString(), NameColor)),
                            () => MainNGUIController.Instance.BackTo(MenuType.Main));
                    }
                    else if (Client.Game.Mode == GameMode.GuildBoss)
                    {
                        // During a guild boss fight, confirming the tip leaves the game and goes
                        // back to a bare main menu with every dialog slot cleared.
                        TipRootController.instance.ShowErrorTip(
                            string.Format("您被{0}踢出了公会{1}",
                                UIData.ColorText(obj[2].ToString(), NameColor),
                                UIData.ColorText(obj[1].ToString(), NameColor)),
                            () => MainNGUIController.Instance.ExitGame(UIBackType.Back, new MainNGUIType(MenuType.Main, DialogType.None, DialogType.None, DialogType.None, DialogType.None, DialogType.None)));
                    }
                    else
                    {
                        // Elsewhere, the kick is only queued as an ordinary message tip.
                        UIInfo.ShowMsgTipList.Add(string.Format("您被{0}踢出了公会{1}", UIData.ColorText(obj[2].ToString(), NameColor), UIData.ColorText(obj[1].ToString(), NameColor)));
                    }
                    break;
                case EventEnum.Guild_OnMasterChange:
                    UIInfo.ShowMsgTipList.Add(string.Format("{0}将公会转让给了{1}", UIData.ColorText(obj[3].ToString(), NameColor), UIData.ColorText(obj[1].ToString(), NameColor)));
                    break;
                case EventEnum.Guild_OnMemberAccept:
                    // Here obj[0] is a member ID, and the nickname is looked up in the player's
                    // own guild.
                    UIInfo.ShowMsgTipList.Add(string.Format("{0}被{1}同意加入公会", UIData.ColorText(Client.Me.Guild.GetMember((string)obj[0]).Nickname, NameColor), UIData.ColorText(obj[1].ToString(), NameColor)));
                    break;
                case EventEnum.Guild_OnMemberEnter:
                    UIInfo.ShowMsgTipList.Add(string.Format("{0}加入了公会", UIData.ColorText(Client.Me.Guild.GetMember((string)obj[0]).Nickname, NameColor)));
                    break;
                case EventEnum.Guild_OnMemberKickout:
                    UIInfo.ShowMsgTipList.Add(string.Format("{0}被{1}踢出了公会", UIData.ColorText(obj[1].ToString(), NameColor), UIData.ColorText(obj[2].ToString(), NameColor)));
                    break;
                case EventEnum.Guild_OnMemberLeave:
                    UIInfo.ShowMsgTipList.Add(string.Format("{0}离开了公会", UIData.ColorText(obj[1].ToString(), NameColor)));
                    break;
                case EventEnum.Guild_OnRefuse:
                    UIInfo.ShowMsgTipList.Add(string.Format("您被{0}拒绝加入公会{1}", UIData.ColorText(obj[2].ToString(), NameColor), UIData.ColorText(obj[1].ToString(), GuildColor)));
                    break;
                case EventEnum.Guild_OnApplyMaster:
                    UIInfo.ShowMsgTipList.Add(string.Format("{0}成为了新的会长",  UIData.ColorText(obj[3].ToString(), NameColor)));
                    break;
                case EventEnum.Guild_OnGuildCampOpen:
                    UIInfo.ShowMsgTipList.Add(string.Format("{0}开启了公会副本", UIData.ColorText(obj[0].ToString(), NameColor)));
                    Client.Campaign.GetTeamCampaignProgress(null);
                    break;
                case EventEnum.Guild_OnGuildBossOpen:
                    UIInfo.ShowMsgTipList.Add(string.Format("{0}开启了公会BOSS", UIData.ColorText(obj[0].ToString(), NameColor)));
                    // After refreshing boss data, the current field is re-entered only if the
                    // player is viewing the guild boss menu, so the open screen picks up the new
                    // boss.
                    Client.GuildBoss.Refresh((ret) =>
                    {
                        if (ret && MainNGUIController.Instance.CurrentMenuType == MenuType.GuildBoss)
                        {
                            GuildBossInfo bossInfo = Client.GuildBoss.GetCurrentField();
                            GuildBossBoard.BossInfo = bossInfo;
                            if (bossInfo != null)
                            {
                                bossInfo.Enter(null);
                            }
                        }
                    });
                    break;
            }
            TipRootController.instance.ShowTip(TipType.MsgTip);
        }

        private void ChatMsg(EventEnum e, params object[] obj)
        {
            switch (e)
            {
                case EventEnum.Chat_OnGuildMsg:
                    // No tip is queued while the chat menu is open, since the message is already
                    // visible there.
                    if (MainNGUIController.Instance.CurrentMenuType != MenuType.Chat)
                    {
                        var msg = obj[0] as ChatMsg;
                        // Messages longer than 20 characters are cut: a 25-character message shows
                        // its first 20 characters followed by "...".
                        UIInfo.ShowMsgTipList.Add(string.Format("{0}在公会中说：“{1}”", UIData.ColorText(msg.Player.Nickname, NameColor), msg.Msg.Length > 20 ? msg.Msg.Substring(0, 20) + "..." : msg.Msg));
                    }
                    break;
                case EventEnum.Chat_OnPrivateMsg:
                    if (MainNGUIController.Instance.CurrentMenuType != MenuType.Chat)
                    {
                        // For private messages the ChatMsg is in obj[1], not obj[0].
                        var msg = obj[1] as ChatMsg;
                        // Skips the player's own outgoing messages, which arrive through the same
                        // event.
                        if (msg.Player.PlayerID != Client.Me.PlayerID)
                        {
                            UIInfo.ShowMsgTipList.Add(string.Format("{0}对您说：“{1}”", UIData.ColorText(msg.Player.Nickname, NameColor), msg.Msg.Length > 20 ? msg.Msg.Substring(0, 20) + "..." : msg.Msg));
                        }
                        
                    }
                    break;
            }
            TipRootController.instance.ShowTip(TipType.MsgTip);
        }

        private void BroadcastMsg(EventEnum e, params object[] obj)
        {
            // Guard, because the handler only understands broadcast payloads.
            if (e != EventEnum.BroadCast_OnMsg)
            {
                return;
            }
            BroadcastTip.Show(obj[0] as BroadcastMsg);
        }

        private void WorldBossComingTip()
        {
            // The reminder is shown only to players who have unlocked the world boss function.
            if (Client.WorldBoss.GetFunc().Unlocked)
            {
                DialogRootController.instance.ShowTipDialog("世界BOSS来袭，快去抵抗魔族入侵吧！");
            }
        }

        private void OnGetReward(EventEnum e, params object[] obj)
        {
            if (e != EventEnum.Item_GiftBox_Use)
            {
                return;
            }
            // The reward list is taken from obj[2]; the `as` cast leaves null if that argument has
            // a different type.
            UIInfo.ShowRewardItemInfoList = obj[2] as System.Collections.Generic.List<RewardItemInfo>;
            DialogRootController.instance.ShowDialog(DialogType.GetItem);

        }

        public void Reset()
        {
            // After clearing, the next ShowActivityOnce call starts again at the notice list.
            hasShowFirstRecharge = false;
            hasShowSignIn = false;
            hasShowNormal = false;
            hasShowScancode = false;
            hasShowNotice = false;
        }

        public void ShowActivityOnce()
        {
            // Shows at most one popup per call and returns right after it, so each idle main-menu
            // visit moves on to the next step: notice list, scan code, first recharge,
            // announcement, then sign-in.
            if (!hasShowNotice)
            {
                hasShowNotice = true;
                NoticeListDialog.Show();
                return;
            }

			if (!hasShowScancode)
			{
				var activity = Client.Activity.GetActivityByType(ActivityType.ScanCode);
				if (activity != null)
				{
                    TaskInfo item = null;
                    // Only the first non-null task decides; the popup appears while that task has
                    // not been rewarded.
                    foreach (var info in activity.TaskList.Values)
                    {
                        if (info != null)
                        {
                            item = info;
                            break;
                        }
                    }
                    if (item != null && item.State != TaskState.Rewarded)
					{
						DialogRootController.instance.ShowDialog(DialogType.ScanCode);
						// Set only when the dialog actually opens, so a missing activity or a
						// rewarded task leads to a fresh check on the next call.
						hasShowScancode = true;
						return;
					}
				}
			}

            if (!hasShowFirstRecharge)
            {
                var activity = Client.Activity.GetActivityByType(ActivityType.FirstPay);
                TaskInfo item = null;
                if (activity != null)
                {
                    foreach (var info in activity.TaskList.Values)
                    {
                        if (info != null)
                        {
                            item = info;
                            break;
                        }
                    }

                    if (item != null && item.State != TaskState.Rewarded)
                    {
                        FirstRechargeDialog.Show(activity);

                        hasShowFirstRecharge = true;
                        return;
                    }
                }
            }

            // Shown only when the activity data asks for it; if not, the flag stays false and the
            // check repeats next time.
            if (!hasShowNormal && Client.Activity.NeedShow)
            {
                DialogRootController.instance.ShowDialog(DialogType.Announcement);
                hasShowNormal = true;
                return;
            }

            if (!hasShowSignIn && Client.SignIn.CanSignIn)
            {
                // Removing before adding keeps a single subscription however often this line is
                // reached.
                Client.SignIn.NotifyMark.OnChange -= OnSignInMarkChange;
                Client.SignIn.NotifyMark.OnChange += OnSignInMarkChange;
            }
        }

        private void OnSignInMarkChange(bool sRet)
        {
            // When the mark turns true, the sign-in dialog opens only if the sign-in list has
            // loaded and the player is on the idle main menu; in every other case a waiting tip is
            // shown instead.
            if (sRet)
            {
                if (Client.SignIn.SignInList != null 
                && MainNGUIController.Instance.CurrentMenuType == MenuType.Main
                && MainNGUIController.Instance.CurrentDialogType == DialogType.None)
                {
                    DialogRootController.instance.ShowDialog(DialogType.SignIn);
                }
                else
                {
                    DialogRootController.instance.ShowTipDialog("本月签到正在生成中，请稍后再来签到。");
                }
            }

            // A false mark clears the flag, so a later ShowActivityOnce call can set up the
            // sign-in step again.
            hasShowSignIn = sRet;
        }
    }
}
