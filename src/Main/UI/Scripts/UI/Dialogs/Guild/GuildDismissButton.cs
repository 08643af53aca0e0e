/*
 * Dismisses the player's guild after two gates and a confirmation. The first gate is the shared
 * operation checks, which require TempMaster duty. The second gate is the guild's own
 * GetDismissState. Confirming closes the notice and sends Dismiss. On success it shows a tip and
 * returns to the main menu with no dialog. Any failing step shows that state's message and stops
 * there.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class GuildDismissButton : MonoBehaviour
    {
        void OnClick()
        {
            GuildOperationState ret = ModGuild.CheckOperationState(new object[]
            {
                GuildOperationState.NotMyGuild, new object[] { Client.Me.Guild },
                GuildOperationState.NeedGuildInfo, new object[] { Client.Me.Guild },
                GuildOperationState.RequireHigherDuty, new object[] { Client.Me.Guild, GuildDuty.TempMaster }
            });

            if (ret == GuildOperationState.Success)
            {
                // This check is separate from the duty checks above. Passing them does not alone
                // allow dismissal.
                GuildOperationState state = Client.Me.Guild.GetDismissState();
                if (state == GuildOperationState.Success)
                {
                    DialogRootController.instance.ShowDialog(DialogType.Notice,	"是否确认解散公会？", delegate 
                        {                            
                            // The notice is closed before the request is sent, so a failure
                            // message appears without the notice behind it.
                            DialogRootController.instance.CloseDialog();
                            Client.Me.Guild.Dismiss(delegate(GuildOperationState istate) 
                                {
                                    if (istate == GuildOperationState.Success)
                                    {
                                        DialogRootController.instance.ShowTipDialog("公会解散成功！");
                                        // After dismissal the UI returns to the main menu with no
                                        // dialog, leaving the guild screens.
                                        MainNGUIController.Instance.BackTo(MenuType.Main, DialogType.None);
                                    }
                                    else
                                    {
                                        GuildCallBackMsg.ShowCallBack(istate);
                                    }
                                });
                        });
                }
                else
                {
                    GuildCallBackMsg.ShowCallBack(state);
                }
            }
            else
            {
                GuildCallBackMsg.ShowCallBack(ret);
            }
        }

    }
}
