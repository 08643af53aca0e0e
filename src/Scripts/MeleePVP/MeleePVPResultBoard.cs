/*
 * Fills the end-of-match ranking list when the board is enabled, using the players from
 * FakeMeleePlayer.OverPlayerRank() in the order they are returned. The static IsTimeOut flag is
 * set outside this class and cleared on disable. While it is true, the tip objects are hidden when
 * the list is filled.
 */
namespace UI
{
    using GameClient;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class MeleePVPResultBoard : MonoBehaviour
    {
        public MeleePVPResultItem[] items;
        /// <summary>
        /// Static, so it is shared by every board. OnDisable resets it to false, so it only affects
        /// the next fill if it is set again before the board is enabled.
        /// </summary>
        public static bool IsTimeOut = false;
        public GameObject[] goTips;

        private void OnEnable()
        {
            this.SetListData(FakeMeleePlayer.OverPlayerRank());
        }

        private void OnDisable()
        {
            IsTimeOut = false;
        }

        public void SetListData(List<FakeMeleePlayer> players)
        {
            if (IsTimeOut)
            {
                foreach (GameObject obj2 in this.goTips)
                {
                    obj2.SetActive(false);
                }
            }
            // Rows without a player are blanked through UpdateInfo(null). For example, 6 items and
            // 4 players fill rows 0 to 3 and clear rows 4 and 5.
            for (int i = 0; i < this.items.Length; i++)
            {
                if (i < players.Count)
                {
                    this.items[i].UpdateInfo(players[i]);
                }
                else
                {
                    this.items[i].UpdateInfo(null);
                }
            }
        }
    }
}
