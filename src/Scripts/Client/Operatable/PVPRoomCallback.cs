/*
 * Declares the callbacks a melee arena room reports to: disconnection, entering or failing to
 * enter a room, players joining or leaving, game entry and start, and room change.
 */
namespace GameClient
{
    /// <summary>
    /// 角斗场房间事件回调
    /// </summary>
    public interface PVPRoomCallback
    {
        void OnDisconnect(string msg);

        void OnEnterRoomFailed();

        void OnEnterRoom(string roomID);

        void OnPlayerEnter(int index, FakeMeleePlayer player, bool isAlly);

        void OnPlayerLeave(int index, FakeMeleePlayer player);

        void OnEnterGame();

        void OnStartGame();

        void OnChangeRoom();
    }
}
