/*
 * Represents a boss leaderboard entry that adds rank and total damage to the base player info. It
 * acts as its own leader player and shows damage in whole thousands.
 */
using XPlugin.Data.Json;

namespace GameClient
{
	public class BossLeaderPlayer : PlayerInfo, IPlayerLeader
	{
		public int Ranking;     //排名
		public long TotalDamage;    //总伤害

		public BossLeaderPlayer() { }

		public override void InitInfo(JObject json)
		{
			base.InitInfo(json);
			Ranking = json["Ranking"].AsInt();
			TotalDamage = json["TotalDamage"].AsLong();
		}
		public PlayerInfo Player
		{
			get { return this; }
		}
		public int RankingIndex
		{
			get
			{
				return Ranking;
			}
		}
		public string RankingText
		{
			get
			{
				if (TotalDamage > 0) {
					// Integer division truncates, so 12345 shows "12 k+" and 999 shows "0 k+".
					return string.Format("{0} k+", TotalDamage / 1000);
				}
				return "0";
			}
		}
	}
}
