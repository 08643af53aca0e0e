/*
 * Shows one guild member's current duty and lets the viewer promote, demote, hand leadership to,
 * or remove that member. OnEnable takes the member from UIInfo.ShowGuildPlayer, which
 * GuildMemberManageItem.OnClick sets just before opening this dialog. SetData then fills the icon,
 * labels and button states from that member. Each action rechecks its permission, asks for
 * confirmation, and then calls the matching GuildPlayer request. On OK the UI returns to the guild
 * menu, and any other state is reported through GuildCallBackMsg.ShowCallBack.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class GuildChangePostDialog : MonoBehaviour
    {
        public CommonPlayerIcon playerIcon;
        public CommonButton butUp;
        public CommonButton butDown;
        public CommonButton butKickout;
        public UILabel labDuty;
        public UILabel labUpButton;
        public UILabel labDownButton;
        public UILabel labKickout;
        /// <summary>
        /// Member being edited. It is null until OnEnable runs, and SetData and every button
        /// handler read it, so they depend on the dialog having been enabled first.
        /// </summary>
        private GuildPlayer info;
        void OnEnable()
        {
            // 获取玩家数据
            info = UI.UIInfo.ShowGuildPlayer;
            SetData();
        }
        void SetData()
        {
            playerIcon.SetData(info);
            // The up button is enabled when either an ordinary promotion or a leadership transfer
            // is allowed, because DutyUpButton handles both cases depending on HigherDuty.
            butUp.IsEnable = (info.CanSetHigherDuty() == GuildOperationState.OK
                || info.CanSetAsMaster() == GuildOperationState.OK) ? true : false;
            butDown.IsEnable = (info.CanSetLowerDuty() == GuildOperationState.OK) ? true : false;
            butKickout.IsEnable = (info.CanKickout() == GuildOperationState.OK) ? true : false;
            // The label follows HigherDuty. Master means the button transfers leadership, None
            // means there is no higher duty, and any other duty is named as the promotion target.
            switch (info.HigherDuty)
            {
                case GuildDuty.Master:
                    labUpButton.text = "转让会长";
                    break;
                case GuildDuty.None:
                    labUpButton.text = "不可升职";
                    break;
                default:
                    labUpButton.text = "升为" + GuildCallBackMsg.GetGuildDutyName(info.HigherDuty);
                    break;
            }
            // None means there is no lower duty to demote to. Otherwise the target duty's name
            // follows the demote prefix.
            switch (info.LowerDuty)
            {
                case GuildDuty.None:
                    labDownButton.text = "不可降职";
                    break;
                default:
                    labDownButton.text = "降为" + GuildCallBackMsg.GetGuildDutyName(info.LowerDuty);
                    break;
            }

            // The current duty is always shown, whatever the button states are.
            labDuty.text = GuildCallBackMsg.GetGuildDutyName(info.Duty);
        }

        /// <summary>
        /// DutyUpButton
        /// 〈升级职位 or 转让会长〉
        /// </summary>
        public void DutyUpButton()
        {
            // When the next duty up is Master, the action is a leadership transfer gated by
            // CanSetAsMaster instead of CanSetHigherDuty. Every other value takes the ordinary
            // promotion path.
            if (info.HigherDuty == GuildDuty.Master)
            {
                // Permission is checked again at click time, so a failing state is shown through
                // ShowCallBack instead of opening the confirmation.
                var state = info.CanSetAsMaster();
                if (state == GuildOperationState.OK)
                {
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "确认将公会转让给玩家“" + info.Nickname + "”？",
                    () =>
                    {
                        // Runs only after the player confirms. On OK, SetData redraws from the
                        // same info object before BackTo is called with the guild menu and this
                        // dialog's type.
                        info.SetAsMaster((result) =>
                        {
                            if (result == GuildOperationState.OK)
                            {
                                SetData();
                                DialogRootController.instance.ShowTipDialog("公会转让成功");
                                MainNGUIController.Instance.BackTo(MenuType.Guild, DialogType.GuildChangePost);
                            }
                            else
                            {
                                GuildCallBackMsg.ShowCallBack(result);
                            }
                        });
                    },
                    null, (int)AlertDialog.AlertType.DOUBLE, "确 定", "取 消");
                }
                else
                {
                    GuildCallBackMsg.ShowCallBack(state);
                }
            }
            else
            {
                // This is the ordinary promotion path, and its confirmation text names HigherDuty
                // as the target.
                var state = info.CanSetHigherDuty();
                if (state == GuildOperationState.OK)
                {
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "确认将玩家“" + info.Nickname + "”升职为" + GuildCallBackMsg.GetGuildDutyName(info.HigherDuty) + "？",
                    () =>
                    {
                        info.SetHigherDuty((result) =>
                        {
                            if (result == GuildOperationState.OK)
                            {
                                SetData();
                                DialogRootController.instance.ShowTipDialog("升级职位成功");
                                MainNGUIController.Instance.BackTo(MenuType.Guild, DialogType.GuildChangePost);
                            }
                            else
                            {
                                GuildCallBackMsg.ShowCallBack(result);
                            }
                        });
                    },
                    null, (int)AlertDialog.AlertType.DOUBLE, "确 定", "取 消");
                }
                else
                {
                    GuildCallBackMsg.ShowCallBack(state);
                }
            }
        }

        /// <summary>
        /// DutyDownButton
        /// 〈降低职位〉
        /// </summary>
        public void DutyDownButton()
        {
            // Same check, confirm and request flow as promotion, gated by CanSetLowerDuty and
            // naming LowerDuty as the target.
            var state = info.CanSetLowerDuty();
            if (state == GuildOperationState.OK)
            {
                DialogRootController.instance.ShowDialog(DialogType.Notice, "确认将玩家“" + info.Nickname + "”降职为" + GuildCallBackMsg.GetGuildDutyName(info.LowerDuty) + "？",
                () =>
                {
                    info.SetLowerDuty((result) =>
                    {
                        if (result == GuildOperationState.OK)
                        {
                            SetData();
                            DialogRootController.instance.ShowTipDialog("降低职位成功");
                            MainNGUIController.Instance.BackTo(MenuType.Guild, DialogType.GuildChangePost);
                        }
                        else
                        {
                            GuildCallBackMsg.ShowCallBack(result);
                        }
                    });
                },
                null, (int)AlertDialog.AlertType.DOUBLE, "确 定", "取 消");
            }
            else
            {
                GuildCallBackMsg.ShowCallBack(state);
            }
        }

        /// <summary>
        /// MemberLeaveButton
        /// 〈请离公会〉
        /// </summary>
        public void MemberLeaveButton()
        {
            var state = info.CanKickout();
            if (state == GuildOperationState.OK)
            {
                // Same check, confirm and request flow, gated by CanKickout.
                DialogRootController.instance.ShowDialog(DialogType.Notice, "确认将玩家“" + info.Nickname + "”请离公会？",
                () =>
                {
                    info.Kickout((result) =>
                    {
                        if (result == GuildOperationState.OK)
                        {
                            // Unlike the duty changes, a successful kick skips SetData and passes
                            // the member-management dialog type to BackTo instead of this dialog's
                            // type.
                            DialogRootController.instance.ShowTipDialog("请离玩家成功");
                            MainNGUIController.Instance.BackTo(MenuType.Guild, DialogType.GuildMemberManage);
                        }
                        else
                        {
                            GuildCallBackMsg.ShowCallBack(result);
                        }
                    });
                },
                null, (int)AlertDialog.AlertType.DOUBLE, "确 定", "取 消");
            }
            else
            {
                GuildCallBackMsg.ShowCallBack(state);
            }
        }
    }
}
