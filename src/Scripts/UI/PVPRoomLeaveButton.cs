/*
 * Clicking hands leaving the room to UIInfo.ShowMeleeInfo.LeaveRoom.
 */
namespace UI
{
    public class PVPRoomLeaveButton : UnityEngine.MonoBehaviour
    {
        void OnClick()
        {
            UIInfo.ShowMeleeInfo.LeaveRoom();
        }
    }
}
