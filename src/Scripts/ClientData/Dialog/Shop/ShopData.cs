/*
 * Builds one shop's static definition from a row of the Shop table. Each column is cast directly
 * to its field type. The AutoRefresh column is split on '|' into a list of integers.
 * RefreshCurrency is resolved through Client.Item using the stored item ID.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using XPlugin.Data.SQLite;
using Mono.Data.Sqlite;
using SQLite = XPlugin.Data.SQLite;

namespace GameClient
{
    public class ShopData
    {
        public int ID;
        public string Name;
        public string Name_S;
        public ShopType ShopType;
        public List<int> RefreshTime;
        public ItemData RefreshCurrency;
        public int RefreshCost_a;
        public int RefreshCost_b;
        public int Slot;

        public ShopData(SqliteDataReader reader)
        {
            ID = (int)reader.GetValue("ID");
            Name = (string)reader.GetValue("Name");
            Name_S = (string)reader.GetValue("Name_S");
            ShopType = (ShopType)reader.GetValue("ShopType");
            RefreshTime = new List<int>();
            // Each '|'-separated part must parse as an integer or int.Parse throws; e.g. "6|18"
            // gives RefreshTime [6, 18].
            string[] timeStr = ((string)reader.GetValue("AutoRefresh")).Split("|".ToCharArray());
            foreach (string time in timeStr)
            {
                RefreshTime.Add(int.Parse(time));
            }
            RefreshCurrency = Client.Item[(int)reader.GetValue("RefreshCurrency")];
            RefreshCost_a = (int)reader.GetValue("RefreshCost_a");
            RefreshCost_b = (int)reader.GetValue("RefreshCost_b");
            Slot = (int)reader.GetValue("Slot");
        }
    }
}
