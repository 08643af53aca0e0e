/*
 * On click, asks PVPTeamBoard to save the current battle team.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 进入房间按钮
    /// </summary>
    public class PVPEnterRoomButton : MonoBehaviour
    {
        void OnClick()
        {
            PVPTeamBoard.instance.SaveBattleTeam();

        }
    }
}
