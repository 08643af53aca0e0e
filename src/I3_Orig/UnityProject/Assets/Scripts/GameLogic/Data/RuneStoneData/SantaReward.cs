/*
 * Plain data holder pairing an ItemData with two integer amounts.
 */
using UnityEngine;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class SantaReward
    {
        public ItemData Item;
        public int Amount_a;
        public int Amount_b;
    }
}
