/*
 * Opens the guild member management dialog when the guild operation check returns OK, and
 * otherwise shows the message for the returned state.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class GuildMemberButton : MonoBehaviour
    {
        #region OnClick
        /// <summary>
        /// OnClick
        /// 〈公会成员管理 按钮〉
        /// </summary>
        private void OnClick()
        {
            // Three states are passed with the local player's guild as their argument, the last
            // one also with Elder as the duty. Any result other than OK goes to ShowCallBack.
            var state = ModGuild.CheckOperationState(
                        GuildOperationState.NotMyGuild, new object[] { Client.Me.Guild },
                        GuildOperationState.NeedGuildInfo, new object[] { Client.Me.Guild },
                        GuildOperationState.RequireHigherDuty, new object[] { Client.Me.Guild, GuildDuty.Elder });

            if (state == GuildOperationState.OK)
            {
                DialogRootController.instance.ShowDialog(DialogType.GuildMemberManage, false);
            }
            else
            {
                GuildCallBackMsg.ShowCallBack(state);
            }
        }
        #endregion
    }
}
