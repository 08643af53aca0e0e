/*
 * Closes the current dialog, then fetches the player's guild info; on success it opens the guild
 * menu if the player has a guild, or the guild-entry menu if not, and otherwise reports the
 * failure state.
 */
using UnityEngine;
using GameClient;
using UI;

namespace UI
{
    public class EnterGuildButton : MonoBehaviour
    {
        void OnClick()
        {
            DialogRootController.instance.CloseDialog();
            Client.Guild.GetMyGuildInfo((GuildOperationState state) =>
            {
                if (state == GuildOperationState.Success)
                {
                    if (Client.Me.Guild != null)
                        MenuRootController.instance.ShowMenu(MenuType.Guild, false, 1);
                    else
                        MenuRootController.instance.ShowMenu(MenuType.GuildEnter, false, 1);
                }
                else
                {
                    GuildCallBackMsg.ShowCallBack(state);
                }
            });
        }
    }
}
