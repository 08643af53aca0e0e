/*
 * Fills the fixed set of score rows from the player list in order, and rows past its end get null.
 * For example, 3 players on 5 rows leave the last two rows with null.
 */
using UnityEngine;
using GameClient;
using System.Collections.Generic;

namespace UI
{
    public class MeleePVPPlayScoreList : MonoBehaviour
    {
        public MeleePVPPlayScoreListItem[] items;
        public UIToggle ShowButton;

        public void UpdateScoreList(List<FakeMeleePlayer> players)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (i < players.Count)
                {
                    items[i].UpdateInfo(players[i]);
                }
                else
                {
                    items[i].UpdateInfo(null);
                }
            }
        }
    }
}
