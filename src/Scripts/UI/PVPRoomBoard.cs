/*
 * Runs a demo PVP room panel. Each time it is enabled it shows a random room number, puts the
 * first entry of FakeMeleePlayer.allPlayer in slot 0, and after a random wait of one to two
 * seconds fills slots 1 to 3. Those later slots are filled only when the player dictionary holds
 * exactly as many entries as there are slots. In that case every player is marked RoomFull, the
 * slots appear two seconds apart, and the match starts through Client.Melee.OnStartGame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    public class PVPRoomBoard : MonoBehaviour
    {
        public static PVPRoomBoard instance;                                    // 用於關掉、打開
        public UILabel labTitle;
        public UILabel labRoomID;

        /// <summary>
        /// Slot views. Their count is compared with the size of FakeMeleePlayer.allPlayer before
        /// slots 1 to 3 are filled.
        /// </summary>
        public PVPRoomItem[] playerItem;

        private PVPRoomMsg pvpRoomMsg = null;

        public PVPRoomBoard()
        {
            pvpRoomMsg = new PVPRoomMsg();
        }

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            ClearRooms();
            EnterRoom();
        }

        void OnDisable()
        {
        }

        public void ShowRoomID(string roomID)
        {
            labRoomID.gameObject.SetActive(true);
            labRoomID.text = roomID; ;
        }

        // Demo 示意用
        public void EnterRoom()
        {
            // The integer overload excludes the upper bound, so the room number runs from 0 to
            // 9999.
            int roomID =  UnityEngine.Random.Range(0, 10000);

            ShowRoomID(roomID.ToString());

            // The dictionary values are copied into a list so they can be indexed; their order
            // follows the dictionary's enumeration.
            List<FakeMeleePlayer> FakePlayers = new List<FakeMeleePlayer>(FakeMeleePlayer.allPlayer.Values);

            if (FakePlayers.Count>0)
            {
                FakeMeleePlayer player = FakePlayers[0];

                // Slot 0 is marked as a teammate, so its fight power is shown instead of being
                // hidden.
                playerItem[0].SetData(player, true);
            }


            StartCoroutine(GeneraPlayer());
        }


        public void ClearRooms()
        {
        }


        IEnumerator GeneraPlayer()
        {
            // 機率隨機等待時間
            float time = 0.0f;
            // The float overload includes both bounds, so the wait is anywhere from 1.0 to 2.0
            // seconds.
            time = (float)(UnityEngine.Random.Range(1.0f, 2.0f));

            yield return new WaitForSeconds(time);        // float value - in seconds

            // 進入loading;
            StartCoroutine(LoadPlayer());
        }

        public IEnumerator LoadPlayer()
        {
            // When the counts differ, the coroutine ends without filling any slot, and nothing
            // retries it.
            if (FakeMeleePlayer.allPlayer.Count == playerItem.Length)
            {
                List<FakeMeleePlayer> FakePlayers = new List<FakeMeleePlayer>(FakeMeleePlayer.allPlayer.Values);
                foreach (var player in FakePlayers)
                {
                    player.state = FakeMeleePlayer.PVPPlayerState.RoomFull;
                }

                yield return new WaitForSeconds(2.0f);


                // The teammate flags alternate: slot 2 is a teammate, while slots 1 and 3 are
                // opponents whose fight power shows as "？？？".
                playerItem[1].SetData(FakePlayers[1],false);

                yield return new WaitForSeconds(2.0f);

                playerItem[2].SetData(FakePlayers[2],true);

                yield return new WaitForSeconds(2.0f);

                playerItem[3].SetData(FakePlayers[3],false);              

                yield return new WaitForSeconds(0.1f);
                Client.Melee.OnStartGame();
                yield break;
            }
            
        }
    }
}
