/*
 * Wraps player records as leaderboard entries: each type fills the base PlayerInfo from the same
 * JSON, reads the server's "Ranking" and exposes itself as the entry's Player.
 */
using UnityEngine;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient {
	public class PlayerLeaderInfo : PlayerInfo, IPlayerLeader 
	{
	    public int Ranking;

		public override void InitInfo(JObject json)
		{
			base.InitInfo(json);
			Ranking = json ["Ranking"].AsInt();
		}

        public PlayerInfo Player
	    {
		    get { return this; }
	    }

		public int RankingIndex {
			get { return Ranking; }
		}

		/// <summary>
		/// Shows the player's level, not the ranking, as the entry's text.
		/// </summary>
		public string RankingText {
			get { return "团队等级："+this.Player.Level; }
		}
	}

    public class WorldBossLeaderInfo : PlayerInfo, IPlayerLeader
    {
		public int Ranking;
        public long TotalDamage;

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

		public int RankingIndex {
			get { return Ranking; }
		}

		public string RankingText {
			// Total damage is printed as a raw number with no digit grouping.
			get { return "总伤害："+TotalDamage; }
		}

    }
}
