/*
 * Counts each campaign failure in the "LoseCampaign" stat, one per event, before passing the event
 * to the base handler.
 */
namespace GameClient
{
	public class LoseCampaignChecker : TaskChecker
	{
		protected override EventEnum[] EventEnums
		{
			get
			{
				return new EventEnum[]
				{
					EventEnum.Game_Campaign_Fail
				};
			}
		}

		public override int TaskProgress
		{
			get
			{
				return GetStat<int>("LoseCampaign");
			}
		}

		protected override void OnEvent(EventEnum eventType, params object[] args)
		{
			SetStat("LoseCampaign", TaskProgress + 1);
			base.OnEvent(eventType, args);
		}
	}
}
