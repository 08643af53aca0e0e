/*
 * Reports how many owned heroes have reached the configured level. The count is rebuilt from the
 * hero list each time progress is read, so nothing is stored and the events only prompt a new
 * read.
 */
namespace GameClient
{
	public class HeroLevelCountChecker : TaskChecker
	{
		private int level;

		protected override EventEnum[] EventEnums
		{
			get
			{
				return new EventEnum[]
				{
					EventEnum.Hero_GetNewHero,
					EventEnum.Hero_UpgradeRank
				};
			}
		}

		public override void SetTaskParam(string paramStr)
		{
			level = int.Parse(paramStr);
		}

		public override int TaskProgress
		{
			get
			{
				var count = 0;
				foreach (HeroInfo info in Client.Me.GetHeroEnumerator())
				{
					// The level goes through LevelModel before the int comparison; with a
					// parameter of 30, heroes at level 30 or above count.
					if ((int)(LevelModel)info.Level >= level)
					{
						++count;
					}
				}
				return count;
			}
		}
	}
}
