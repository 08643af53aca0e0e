/*
 * Builds a cross-server guild opponent from JSON: player fields come from the base loader, plus a
 * server name and an optional team whose combo skills load only when that team exists.
 */
using XPlugin.Data;
using XPlugin.Data.Json;

namespace GameClient
{
	public class GuildAcrossEnemyInfo : PlayerInfo
	{
		public string ServerName;
		public TeamInfo Team;

		public override void InitInfo(JObject json)
		{
			base.InitInfo(json);

			ServerName = json["ServerInfo"].AsString();
			var teamInfo = json["Team"].OptArray(null);
			if (teamInfo != null)
			{
				Team = new TeamInfo();
				Team.LoadHero(teamInfo);
			}

			var comboInfo = json["ComboSkill"].GetObject();
			if (comboInfo != null && Team != null)
			{
				Team.LoadComboSkill(comboInfo);
			}
		}
	}
}
