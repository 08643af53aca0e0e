/*
 * Guild boss data built from a database row, taking its map ID from the ID column and asking the
 * guild boss client for historical damage on each read.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;
using XPlugin.Security.AntiCheatValue;
using XLua;

namespace GameClient
{
	[Hotfix]
	public class GuildBossData : BossData
	{
		public GuildBossData() { }
		public GuildBossData(SqliteDataReader reader) : base(reader)
		{
			MapID = (int)reader.GetValue("ID");
		}
		public long HistoryDamage
		{
			get
			{
				return Client.GuildBoss.GetBossHistoryDamage(MapID);
			}
		}
	}
}
