/*
 * Builds one ranking tier's rewards from a database row by reading up to five numbered reward
 * slots and skipping any whose ID is null. Each reward item's final amount grows with the boss's
 * current damage stage, capped by the world boss reward level limit.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
	public class BossReward
	{
		public int Ranking;
		public List<BossRewardItem> Rewards = new List<BossRewardItem>();

		public BossReward(SqliteDataReader reader)
		{
			Ranking = (int)reader.GetValue("Ranking");
			for (int i = 1; i <= 5; i++) {
				var id = reader.GetNullable<int>("Reward" + i + "_ID");
				if (id != null) {
					Rewards.Add(new BossRewardItem((int)id,
						(int)reader.GetValue("Reward" + i + "_Amount"),
						(float)reader.GetValue("Reward" + i + "_Extra")));
				}
			}
		}
	}
	public class BossRewardItem : ItemInfo
	{
		public float Extra;	//阶段附加值

		public BossRewardItem(int id, int amount, float extra) : base(id, amount)
		{
			Extra = extra;
		}
		public int GetAmount(BossInfo info)
		{
			var lvl = info.CurrentDamageLevel - 1;
			if (lvl > Client.WorldBoss.RewardLevelLimit) {
				lvl = Client.WorldBoss.RewardLevelLimit;
			}
			// Stage 1 adds nothing. For example, at stage 4 with a limit of 5, lvl is 3, so Amount
			// 10 and Extra 1.5 give 10 + 4 = 14.
			return (int)Amount + (int)(lvl * Extra);
		}
	}
}
