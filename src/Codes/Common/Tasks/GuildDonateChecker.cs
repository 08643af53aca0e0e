/*
 * Counts guild donations, adding one to the "GuildDonate" stat for each donation event before
 * passing the event to the base handler.
 */
namespace GameClient
{
	public class GuildDonateChecker : TaskChecker
	{
		protected override EventEnum[] EventEnums
		{
			get
			{
				return new EventEnum[]
				{
					EventEnum.Guild_Donate
				};
			}
		}

		public override int TaskProgress
		{
			get
			{
				return GetStat<int>("GuildDonate");
			}
		}

		protected override void OnEvent(EventEnum eventType, params object[] args)
		{
			SetStat("GuildDonate", TaskProgress + 1);
			base.OnEvent(eventType, args);
		}
	}
}
