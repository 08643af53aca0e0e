/*
 * Opens the guild announcement editor only if the player's guild passes the membership, guild-info
 * and Elder-duty checks; otherwise it shows the message for the returned state.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class GuildChangeNoticeButton : MonoBehaviour
    {
        /// <summary>
        /// 点击修改公告
        /// </summary>
        void OnClick()
        {
            // The argument array alternates a failure state with that check's own argument array.
            // Only a Success result lets the editor open.
            GuildOperationState ret = ModGuild.CheckOperationState(new object[]
            {
                GuildOperationState.NotMyGuild, new object[] { Client.Me.Guild },
                GuildOperationState.NeedGuildInfo, new object[] { Client.Me.Guild },
                GuildOperationState.RequireHigherDuty, new object[] { Client.Me.Guild, GuildDuty.Elder }
            });

            if (ret == GuildOperationState.Success)
            {
                DialogRootController.instance.ShowDialog(DialogType.GuildModifyAnn);
            }
            else
            {
                GuildCallBackMsg.ShowCallBack(ret);
            }
        }
    }
}
