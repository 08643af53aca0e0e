/*
 * A join button whose label and enabled state come from its GuildInfo: own guild, already applied,
 * or the guild's join policy. A click sends RequestJoin. On success, a non-null Client.Me.Guild is
 * treated as an immediate join: it shows a tip, fetches the player's guild info and opens the
 * guild menu. Otherwise it is treated as a pending application. Either way, the label is then
 * recomputed.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class GuildJoinButton : MonoBehaviour
    {
        public UILabel labInfo;
        public CommonButton button;
        /// <summary>
        /// This is set from outside, for example by GuildInfoListItem, which then calls UpdateInfo
        /// itself. Start also calls it in case info was set before the first frame.
        /// </summary>
        public GuildInfo info;

        #region 活动事件

        void Start()
        {
            UpdateInfo();
        }
        #endregion
        #region 点击事件

        void OnClick()
        {
            info.RequestJoin(OnRequestJoin);
        }
        #endregion
        #region 方法

        public void UpdateInfo()
        {
            // This guard covers Start running before any info has been assigned.
            if (info == null)
            {
                return;
            }

            if (info.IsMyGuild)
            {
                labInfo.text = "我的公会";
                button.IsEnable = false;
            }
            else if (info.AlreadyRequestJoin)
            {
                labInfo.text = "已申请";
                button.IsEnable = false;
            }
            else
            {
                // A policy value not listed here leaves the label and button as they were.
                switch (info.JoinPolicy)
                {
                    case GuildJoinPolicy.EveryOne:
                        labInfo.text = "立即加入";
                        button.IsEnable = true;
                        break;
                    case GuildJoinPolicy.NeedAccept:
                        labInfo.text = "申请加入";
                        button.IsEnable = true;
                        break;
                    case GuildJoinPolicy.RefuceAll:
                        labInfo.text = "不可加入";
                        button.IsEnable = false;
                        break;
                }
            }
        }
        void OnRequestJoin(GuildOperationState state)
        {
            if (state == GuildOperationState.Success)
            {
                // A guild present right after success means the player joined directly. Without
                // one, the request awaits approval.
                if (Client.Me.Guild != null)
                {
                    DialogRootController.instance.ShowTipDialog("成功加入公会“" + info.Name + "”");
                    GameClient.Client.Guild.GetMyGuildInfo(delegate (GuildOperationState state1) {
                        
                            if (state1 == GuildOperationState.Success)
                            {
                                // The guild menu opens only after the player's guild info has
                                // loaded successfully.
                                MenuRootController.instance.ShowMenu(MenuType.Guild, true,1);
                            }
                            else
                            {
                                GuildCallBackMsg.ShowCallBack(state1);
                            }
                        
                    });
                }
                else
                {
                    DialogRootController.instance.ShowTipDialog("已申请加入公会“" + info.Name + "”");
                }
                // This runs right after the join reply, without waiting for GetMyGuildInfo, so the
                // label reflects whatever info reports at that moment.
                UpdateInfo();
            }
            else
            {
                GuildCallBackMsg.ShowCallBack(state);
            }
        }
        #endregion
    }
}
