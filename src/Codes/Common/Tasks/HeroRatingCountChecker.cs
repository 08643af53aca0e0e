/*
 * Reports how many owned heroes have reached the configured rating, recounted from the hero list
 * on every read; getting or upgrading a hero prompts a refresh.
 */
namespace GameClient
{
	public class HeroRatingCountChecker : TaskChecker
	{
		private int rating;

		protected override EventEnum[] EventEnums
		{
			get
			{
				return new EventEnum[]
				{
					EventEnum.Hero_GetNewHero,
					EventEnum.Hero_UpgradeRating
				};
			}
		}

		public override void SetTaskParam(string paramStr)
		{
			rating = int.Parse(paramStr);
		}

		public override int TaskProgress
		{
			get
			{
				var count = 0;
				foreach (HeroInfo info in Client.Me.GetHeroEnumerator())
				{
					// The comparison is inclusive: with a parameter of 3, heroes rated 3 or higher
					// count.
					if ((int)info.Rating >= rating)
					{
						++count;
					}
				}
				return count;
			}
		}
	}
}
