/*
 * Records for the melee mode, built from database rows and server JSON: per-map melee settings and
 * score weights, one battle log entry, a daily bonus time window, a per-ranking reward list, and a
 * leaderboard player entry. The row-based constructors read named columns from a SqliteDataReader,
 * while the log and leaderboard types read fields from a JObject. MeleeBonus works against the
 * client's current time and compares whole hours against its start and end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Security;
using XPlugin.Security.AntiCheatValue;
using XPlugin.Data;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using Mono.Data.Sqlite;

namespace GameClient
{
    #region Data
    /// <summary>
    /// Melee map settings. The constructor fills the MapData members MapID, SceneName, BgMusic and
    /// LevelData itself, so every melee map gets the same fixed level layout.
    /// </summary>
    public class MeleeData : MapData
	{
        public string Name;
        public CommonIcon Icon;
		/// <summary>
		/// Inclusive hero level bounds, checked by MeleeInfo.CanHeroEnter.
		/// </summary>
		public cint LevelMin;
		public cint LevelMax;
		public cfloat ScoreBase;
		public cfloat ScoreFirstBlood;
		public cfloat ScoreMultiKill;
		public cfloat ScoreFinalKill;
		public cfloat ScoreCauseDamage;
		public cfloat ScoreDamaged;

        public MeleeData(SqliteDataReader reader)
        {
            MapID = (int)reader.GetValue("ID");
            Name = (string)reader.GetValue("Name");
            SceneName = (string)reader.GetValue("SceneName");
            BgMusic = (string)reader.GetValue("BgMusic");
			this.LevelData = new LevelData(JObject.Parse(
				"{\"RoadLine\":0,\"EnemyGroups\":[{\"Camera\":0,\"Enemys\":[]}]}"));
            Icon = new CommonIcon();
            // The Icon column is used as an index into the client's icon table.
            Icon.Content = Client.Icon[(int)reader.GetValue("Icon")];

			LevelMin = (int)reader.GetValue("LevelMin");
			LevelMax = (int)reader.GetValue("LevelMax");
			ScoreBase = (float)reader.GetValue("ScoreBase");
			ScoreFirstBlood = (float)reader.GetValue("ScoreFirstBlood");
			ScoreMultiKill = (float)reader.GetValue("ScoreMultiKill");
			ScoreFinalKill = (float)reader.GetValue("ScoreFinalKill");
			ScoreCauseDamage = (float)reader.GetValue("ScoreCauseDamage");
			ScoreDamaged = (float)reader.GetValue("ScoreDamaged");
        }
    }

    public class MeleeBattleLog
    {
        public long Time;
        public int Score;
        public int Ranking;

        public MeleeBattleLog(JObject json)
        {
            Time = json["Time"].AsLong();
            Score = json["Score"].AsInt();
            Ranking = json["Ranking"].AsInt();
        }
    }

    public class MeleeBonus
    {
        public cint StartTime;
        public cint EndTime;
        public cfloat BonusRate;

        /// <summary>
        /// True while the current hour is in [StartTime, EndTime). With 12 and 14, 12:00 to 13:59
        /// is in period and 14:00 is not. Only the hour is compared, so minutes play no part.
        /// </summary>
        public bool InPeriod
        {
            get
            {
                int now = Client.System.NowTime.Hour;
                return now >= StartTime && now < EndTime;
            }
        }

        /// <summary>
        /// Seconds left until EndTime o'clock today, or 0 outside the window. At 13:30:00 with
        /// EndTime 14 it returns 1800.
        /// </summary>
        public long RemainingTime
        {
            get
            {
                if (!InPeriod)
                    return 0;

                DateTime now = Client.System.NowTime;
                DateTime end = new DateTime(now.Year, now.Month, now.Day, EndTime, 0, 0);
                return (long)(end - now).TotalSeconds;
            }
        }

        /// <summary>
        /// True once today's window has ended, so the next window falls on the following day.
        /// Before StartTime it is false.
        /// </summary>
        public bool IsTomorrow
        {
            get { return Client.System.NowTime.Hour >= EndTime; }
        }

        public MeleeBonus(SqliteDataReader reader)
        {
            StartTime = (int)reader.GetValue("StartTime");
            EndTime = (int)reader.GetValue("EndTime");
            BonusRate = (float)reader.GetValue("BonusRate");
        }
    }

	public class MeleeReward
	{
		public int Ranking;
		public List<ItemInfo> Items;
		
		public MeleeReward(SqliteDataReader reader)
		{
			// Gem, gold and melee coin are added even when their amount is zero, so Items always
			// starts with these three in that order. Up to two extra items follow, giving 3 to 5
			// entries.
			Items = new List<ItemInfo>();
			Ranking = (int)reader.GetValue("Ranking");
			Items.Add( new ItemInfo(Client.Item.FindItemByType(ItemType.Gem), (int)reader.GetValue("Gem")));
			Items.Add( new ItemInfo(Client.Item.FindItemByType(ItemType.Gold), (int)reader.GetValue("Gold")));
			Items.Add( new ItemInfo(Client.Item.FindItemByType(ItemType.MeleeCoin), (int)reader.GetValue("MeleeCoin")));

			// An extra item is added only when its ID column is not null, and only then is its
			// amount column read.
			int? it = reader.GetNullable<int>("Item1_ID");
			if (it.HasValue)
				Items.Add( new ItemInfo(it.Value, (int)reader.GetValue("Item1_Amount")));
			it = reader.GetNullable<int>("Item2_ID");
			if (it.HasValue)
				Items.Add( new ItemInfo(it.Value, (int)reader.GetValue("Item2_Amount")));
		}
	}
	#endregion

	#region Player
	public class MeleeLeaderPlayer : PlayerInfo
	{
		public int Ranking;
		public int Score;
	    /// <summary>
	    /// Fills the shared player fields first, then reads the melee rank and score from the
	    /// nested Melee object.
	    /// </summary>
	    public override void InitInfo(JObject json)
	    {
	        base.InitInfo(json);
            Ranking = json["Melee"].AsObject()["Rank"].AsInt();
            Score = json["Melee"].AsObject()["Score"].AsInt();
	    }
	}
    #endregion
}
