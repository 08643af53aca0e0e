/*
 * Simulates melee room matchmaking without a network room. Joining or changing room reports a
 * random room name to roomCallback, and a coroutine keeps asking for robot opponents until the
 * room is full or a request fails. roomCallback must be assigned before any room method is called,
 * because each of them calls it. When the player count reaches the board's slot count, every
 * player is marked RoomFull and the melee game is started.
 */
using GameClient;
using System;
using System.Collections;
using System.Collections.Generic;
using UI;
using UnityEngine;

public class ProcessController : MonoBehaviour
{
    /// <summary>
    /// Serializable so these switches can be edited in the inspector; all of them default to true.
    /// </summary>
    [Serializable]
    public class MatchSetting
    {
        public bool MatchCrossServer = true;
        public bool MatchCrossVersion = true;
        public bool MatchCrossChannel = true;
        public bool DevelopBeta = true;
    }

    /// <summary>
    /// Set in Awake, so the last instance awakened is the one other code reaches, for example
    /// MeleeInfo.ChangeRoom.
    /// </summary>
    public static ProcessController Ins;

    [NonSerialized]
    public PVPRoomCallback roomCallback;

    public bool AutoAddRobots = true;
    public int AddRobotsInterval = 10;

    private bool isChangeRoom = false;

    public void Awake()
    {
        Ins = this;
    }

    private void OnDisable()
    {

    }

    public void JoinRandomRoom()
    {
        OnJoinedRoom();

        FakeMeleePlayer fPlayer = new FakeMeleePlayer(null);

        StartCoroutine(GeneraPlayer());
    }

    /// <summary>
    /// The callback is told about the change before a new random room name is sent to it.
    /// </summary>
    public void ChangeRoom()
    {
        isChangeRoom = true;

        roomCallback.OnChangeRoom();

        OnJoinedRoom();
    }

    public void OnEnterGame()
    {
        roomCallback.OnEnterGame();
    }

    private void OnJoinedRoom()
    {
        isChangeRoom = true;

        // Random.Range with int bounds excludes the maximum, so names run from 0 to 9999.
        int roomName = UnityEngine.Random.Range(0, 10000);
        roomCallback.OnEnterRoom(roomName.ToString());

        isChangeRoom = false;
    }

    /// <summary>
    /// Waits a random 1 to 4 seconds before each robot request. isEnd is captured by the callback
    /// and checked after each request is queued, so the loop stops at the first check that follows
    /// a callback which set it.
    /// </summary>
    IEnumerator GeneraPlayer()
    {
        float waitSec = 0;
        bool isEnd = false;

        while (true)
        {
            waitSec = UnityEngine.Random.Range(1f, 4f);
            yield return new WaitForSeconds(waitSec);

            UIInfo.ShowMeleeInfo.RequestRobot(ret => 
            {
                if (ret)
                {
                    // The room counts as full when the number of fake players equals the number of
                    // player slots on the room board.
                    if (FakeMeleePlayer.allPlayer.Count == PVPRoomBoard.instance.playerItem.Length)
                    {
                        isEnd = true;
                        MainNGUIController.Instance.ShowWaiting();
                        Debug.Log("人物已满，开始游戏");
                        foreach (var item in FakeMeleePlayer.allPlayer.Values)
                        {
                            item.state = FakeMeleePlayer.PVPPlayerState.RoomFull;
                        }
                        Client.Melee.OnStartGame();
                    }
                }
                else
                {
                    // A failed request ends the loop without starting the game.
                    isEnd = true;
                }
            });

            if (isEnd)
                break;
        }
    }
}
