/*
 * Handles PVP room callbacks. On a disconnect or a failed room entry, it closes the waiting
 * indicator and shows an error whose confirm button navigates back. Entering a room shows a room
 * code, and the other events do nothing.
 */
using GameClient;
using System;
using UnityEngine;

namespace UI
{
    public class PVPRoomMsg : PVPRoomCallback
    {

        public void OnDisconnect(string msg)
        {
            MainNGUIController.Instance.CloseWaiting();
            MainNGUIController.Instance.OnError(msg, "确定", delegate
            {
                DialogRootController.instance.CloseDialog();
                // With no GameManager running, the player returns to the melee PVP menu; during a
                // game, the game is exited instead.
                if (Game.GameManager.ins == null)
                {
                    MainNGUIController.Instance.BackTo(MenuType.MeleePVP, DialogType.None);
                }
                else
                {
                    MainNGUIController.Instance.ExitGame(UIBackType.Back, null);
                }

            }, "", null);
        }

        public void OnEnterRoomFailed()
        {
            MainNGUIController.Instance.CloseWaiting();
            MainNGUIController.Instance.OnError("[P]进入房间失败，再试一次吧。", "确定", delegate
            {
                DialogRootController.instance.CloseDialog();
                MainNGUIController.Instance.BackTo(MenuType.MeleePVPTeam, DialogType.None);
            }, "", null);
        }


        public void OnEnterRoom(string roomID)
        {
            // The shown code is a random integer from 0 to 9999, since the int Random.Range
            // excludes its maximum. It is not taken from roomID.
            int roomCode = UnityEngine.Random.Range(0, 10000);
            PVPRoomBoard.instance.ShowRoomID(roomCode.ToString());
        }

        public void OnPlayerEnter(int index, FakeMeleePlayer player, bool isAlly)
        {

        }

        public void OnPlayerLeave(int index, FakeMeleePlayer player)
        {
        }

        public void OnEnterGame()
        {

        }

        public void OnStartGame()
        {

        }

        public void OnChangeRoom()
        {

        }
    }
}
