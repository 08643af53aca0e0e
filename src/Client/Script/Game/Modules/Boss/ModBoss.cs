/*
 * Holds one world boss's settings, read from a SQLite row: the boss hero, its life, its level
 * range, its upgrade interval and its rewards. Numeric settings use the cint, clong and cfloat
 * wrapper types. GetLevelByDamage turns accumulated damage into a boss level within that range.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
	/// <summary>
	/// 世界Boss数据
	/// </summary>
	public class BossData : MapData
	{
		/// <summary>
		/// Boss英雄数据
		/// </summary>
		public HeroData Boss;

		/// <summary>
		/// 生命值
		/// </summary>
		public clong Life;

		/// <summary>
		/// 最低等级
		/// </summary>
		public cint LevelMin;

		/// <summary>
		/// 最高等级
		/// </summary>
		public cint LevelMax;

		/// <summary>
		/// 升级所需伤害(生命值倍数)
		/// </summary>
		public cfloat UpgradeInterval;

		/// <summary>
		/// 奖励列表
		/// </summary>
		public List<BossReward> RewardList = new List<BossReward>();

		public BossData()
		{
		}

		public BossData(SqliteDataReader reader)
		{
			// Each column is unboxed with a direct cast, so a stored type that differs from the
			// cast throws InvalidCastException.
			Boss = Client.Hero[(int)reader.GetValue("ID")];
			SceneName = (string)reader.GetValue("SceneName");
			BgMusic = (string)reader.GetValue("BgMusic");
			Life = (long)reader.GetValue("Life");
			LevelMin = (int)reader.GetValue("LevelMin");
			LevelMax = (int)reader.GetValue("LevelMax");
			UpgradeInterval = (float)reader.GetValue("UpgradeInterval");
			SetLevelData((string)reader.GetValue("LevelData"));
		}

		/// <summary>
		/// 根据总伤害计算Boss等级
		/// </summary>
		public int GetLevelByDamage(long totalDamage)
		{
			int level = LevelMin;
			// The damage for one level is Life times UpgradeInterval, and the quotient is
			// truncated. For example, Life 1000, interval 2 and damage 5000 give 1 + 2 = 3 when
			// LevelMin is 1; the next line caps the result at LevelMax.
			level += (int)(totalDamage / ((long)Life * (float)UpgradeInterval));
			level = level <= LevelMax ? level : LevelMax.Value;
			return level;
		}

		/// <summary>
		/// 添加奖励
		/// </summary>
		public void AddReward(SqliteDataReader reader)
		{
			BossReward reward = new BossReward(reader);
			RewardList.Add(reward);
		}
	}
}
