/*
 * Switches rooms by clearing the room chat list and the current menu boards, then showing the
 * melee PVP room menu again.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 切换房间按钮(换一个PVP房间)
    /// </summary>
    public class PVPChangeRoomButton : MonoBehaviour
    {
        public void OnClick()
        {
            PVPRoomChatList.instance.Clear();
            MenuRootController.instance.ClearMenuBoards();
            MenuRootController.instance.ShowMenu(MenuType.MeleePVPRoom, false, 1);
        }
    }
}
