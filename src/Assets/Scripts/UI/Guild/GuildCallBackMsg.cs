/*
 * Turns guild enum values into Chinese UI text. ShowCallBack maps a GuildOperationState returned
 * by a guild request to a tip or dialog, and shows nothing for OK or for states it does not list.
 * GetGuildDutyName and GetGuildJoinPolicy return display names for a duty and a join policy,
 * falling back to the member and "anyone" texts.
 */
using GameClient;
using XLua;

namespace UI
{
    /// <summary>
    /// XLua's Hotfix attribute marks the class so its methods can be replaced from Lua at run time.
    /// </summary>
    [Hotfix]
    public class GuildCallBackMsg
    {
        public static void ShowCallBack(GuildOperationState state)
        {
            switch (state)
            {
                // Callers pass every result here, so success stays silent and only failures show a
                // message.
                case GuildOperationState.OK:
                    break;
                case GuildOperationState.AlreadyInGuild:
                    DialogRootController.instance.ShowTipDialog("你已经在公会中");
                    break;
                case GuildOperationState.NoGem:
                    // Lack of gems goes to the shared no-gem prompt instead of a plain tip.
                    UIInfo.ShowNoGemTip();
                    break;
                case GuildOperationState.RequireLevel:
                    DialogRootController.instance.ShowTipDialog("团队等级不足");
                    break;
                case GuildOperationState.DutyTooHigh:
                    DialogRootController.instance.ShowTipDialog("职位太高");
                    break;
                case GuildOperationState.NeedGuildInfo:
                    DialogRootController.instance.ShowTipDialog("未获得公会信息");
                    break;
                case GuildOperationState.NotInGuild:
                    DialogRootController.instance.ShowTipDialog("你当前不在公会中");
                    break;
                case GuildOperationState.NotMyGuild:
                    DialogRootController.instance.ShowTipDialog("此公会不是你所在的公会");
                    break;
                case GuildOperationState.RequireHigherDuty:
                    DialogRootController.instance.ShowTipDialog("此操作需要更高权限");
                    break;
                case GuildOperationState.RequestIsDealt:
                    DialogRootController.instance.ShowTipDialog("请求已处理");
                    break;
                case GuildOperationState.ThisIsMe:
                    DialogRootController.instance.ShowTipDialog("不能对自己进行操作");
                    break;
                case GuildOperationState.NotGuildMember:
                    DialogRootController.instance.ShowTipDialog("该玩家不是公会成员");
                    break;
                case GuildOperationState.AlreadyRequestJoin:
                    DialogRootController.instance.ShowTipDialog("已向此公会提交过加入申请");
                    break;
                case GuildOperationState.NoHigherDuty:
                    DialogRootController.instance.ShowTipDialog("职位已最高");
                    break;
                case GuildOperationState.NoLowerDuty:
                    DialogRootController.instance.ShowTipDialog("职位已最低");
                    break;
                case GuildOperationState.AlreadyGotReward:
                    DialogRootController.instance.ShowTipDialog("今天的俸禄已经领过了哦");
                    break;
                case GuildOperationState.HasOtherMember:
                    DialogRootController.instance.ShowTipDialog("公会还有其他成员，不能解散哦");
                    break;
                case GuildOperationState.NeedPrestige:
                    DialogRootController.instance.ShowTipDialog("公会声望太少啦，快呼唤小伙伴们贡献公会声望");
                    break;
                case GuildOperationState.AlreadyMaster:
                    DialogRootController.instance.ShowTipDialog("您已经是会长了");
                    break;
                case GuildOperationState.MasterIsActive:
                    // The text quotes Client.Guild.NotOnline as the number of days the master must
                    // stay offline before someone else can apply for the post.
                    DialogRootController.instance.ShowTipDialog("会长" + Client.Guild.NotOnline + "天不登陆，才能申请会长哦");
                    break;
                case GuildOperationState.NeedCreateGuildFunc:
                      // Creation is locked behind a function; if it is based on cash spent, the
                      // player is told the shortfall NeedCashConsume minus the truncated
                      // CashConsume, e.g. 30 needed and 12.5 spent gives 18, and confirming closes
                      // the dialog and opens the diamond screen.
                      if(Client.Guild.GetCreateFunc().IsCashConsumeFunc)
                      {
                          DialogRootController.instance.ShowDialog(DialogType.Notice, string.Format("{0}，还差{1}元，是否前往充值？", Client.Guild.GetCreateFunc().Description, Client.Guild.GetCreateFunc().NeedCashConsume - (int)Client.Me.CashConsume), () =>
                            {
                            DialogRootController.instance.CloseDialog();
                            UIInfo.ShowDiamondInfo();
                            }, null);
                      }
                      else
                      {
                          // For any other kind of lock, only the function's description is shown.
                          DialogRootController.instance.ShowTipDialog(Client.Guild.GetCreateFunc().Description);
                      }
                    break;
                // States not listed above show nothing.
                default:
                    break;
            }
        }

        public static string GetGuildDutyName(GuildDuty _duty, bool isShowInList = false)
        {
            // The list form puts a space between the two characters of each short title; the
            // four-character acting-master title is the same in both forms, and any unlisted duty
            // shows as member.
            string dutyStr = isShowInList == true ? "成 员" : "成员";
            switch (_duty)
            {
                case GuildDuty.Elder:
                    dutyStr = isShowInList == true ? "长 老" : "长老";
                    break;
                case GuildDuty.Master:
                    dutyStr = isShowInList == true ? "会 长" : "会长";
                    break;
                case GuildDuty.Member:
                    dutyStr = isShowInList == true ? "成 员" : "成员";
                    break;
                case GuildDuty.TempMaster:
                    dutyStr = isShowInList == true ? "代理会长" : "代理会长";
                    break;
            }
            return dutyStr;
        }

        public static string GetGuildJoinPolicy(GuildJoinPolicy policy)
        {
            // Any policy not listed below shows as "anyone".
            string policyStr = "任何人";
            switch (policy)
            {
                case GuildJoinPolicy.EveryOne:
                    policyStr = "任何人";
                    break;
                case GuildJoinPolicy.NeedAccept:
                    policyStr = "需要审核";
                    break;
                case GuildJoinPolicy.RefuceAll:
                    policyStr = "不可加入";
                    break;
            }

            return policyStr;
        }
    }
}
