/*
 * Builds one conquest map entry from a single SQLite row, filling the inherited map fields and
 * adding the chest, gold and conquest coin columns.
 */
using System;
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;
using XPlugin.Security;

namespace GameClient
{
	public class ConquestData : MapData
	{
		public String ChestName;
		public String ChestPrefab;
		public cint RewardGold;

		public cint ConquestCoin;

		public ConquestData(SqliteDataReader reader)
		{
			this.MapID = (int)reader.GetValue("ID");
			this.SceneName = (string)reader.GetValue("SceneName");
			this.BgMusic = (string)reader.GetValue("BgMusic");
			this.LevelData = new LevelData();
			this.LevelData.RoadLine = (int)reader.GetValue ("RoadLine");
			// Only one enemy group is created, and the only value it gets from the row is the
			// camera.
			this.LevelData.EnemyGroups = new EnemyGroup[1];
			this.LevelData.EnemyGroups[0] = new EnemyGroup();
			this.LevelData.EnemyGroups[0].Camera = (float)reader.GetValue("Camera");
			this.ChestName = (string)reader.GetValue("ChestName");
			this.ChestPrefab = (string)reader.GetValue("ChestPrefab");
			this.RewardGold = (int)reader.GetValue("Gold");
			this.ConquestCoin = (int)reader.GetValue("ConquestCoin");
		}
	}

    
}
