/*
 * Guild entry button. A click asks the guild client for the player's guild info. The callback then
 * opens either the Guild or the GuildEnter menu, or shows a message if the request failed. The
 * icon is set white on every enable.
 */
using UnityEngine;
using UI;
using GameClient;

namespace UI
{
    public class GuildButton : MonoBehaviour
    {
        public UISprite sprIcon;

        void OnEnable()
        {
            SetButtonEnable(true);
        }

        void SetButtonEnable(bool _enable)
        {
            if (_enable)
            {
                sprIcon.color = Color.white;
            }
            else
            {
                sprIcon.color = UIData.Gray;
            }
        }

        void OnClick()
        {
            GameClient.Client.Guild.GetMyGuildInfo(OnGetMyGuildInfo);
        }

        /// <summary>
        /// Static, so it uses no state of the button. On success, a non-null Me.Guild opens Guild
        /// and a null one opens GuildEnter. Any other state is passed to GuildCallBackMsg.
        /// </summary>
        static void OnGetMyGuildInfo(GuildOperationState state)
        {
            if (state == GuildOperationState.Success)
            {
                if (GameClient.Client.Me.Guild != null)
                {
                    MenuRootController.instance.ShowMenu(MenuType.Guild, false, 1);
                }
                else
                {
                    MenuRootController.instance.ShowMenu(MenuType.GuildEnter, false, 1);
                }
            }
            else
            {
                GuildCallBackMsg.ShowCallBack(state);
            }
        }
    }
}
