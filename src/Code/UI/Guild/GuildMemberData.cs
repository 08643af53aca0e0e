/*
 * Holds the display values for one guild member row.
 */
namespace UI
{
	public class GuildMemberData
	{
		public int listNum;

		public string name;

		public int level;

		public int battlePower;

		public string guildTitle;
	}
}
