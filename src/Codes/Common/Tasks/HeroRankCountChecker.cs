/*
 * Reports how many owned heroes have reached the configured rank, rebuilt from the hero list on
 * each read instead of being kept in a stat.
 */
namespace GameClient
{
	public class HeroRankCountChecker : TaskChecker
	{
		private int rank;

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
			rank = int.Parse(paramStr);
		}

		public override int TaskProgress
		{
			get
			{
				var count = 0;
				foreach (HeroInfo info in Client.Me.GetHeroEnumerator())
				{
					// The comparison is inclusive, so a hero exactly at the configured rank
					// counts.
					if ((int)info.Rank >= rank)
					{
						++count;
					}
				}
				return count;
			}
		}
	}
}
