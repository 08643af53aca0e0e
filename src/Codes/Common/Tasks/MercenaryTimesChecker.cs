/*
 * Counts finished mercenary runs in the "MercenaryTimes" stat and keeps the task hidden until the
 * mercenary feature is unlocked.
 */
namespace GameClient
{
	public class MercenaryTimesChecker : TaskChecker
	{
		protected override EventEnum[] EventEnums
		{
			get
			{
				return new EventEnum[]
				{
					EventEnum.Mercenary_End
				};
			}
		}

		public override int TaskProgress
		{
			get
			{
				return GetStat<int>("MercenaryTimes");
			}
		}

		public override bool IsShow(TaskInfo taskInfo)
		{
			if (base.IsShow(taskInfo))
			{
				return Client.Mercenary.GetFunc().Unlocked;
			}
			return false;
		}

		protected override void OnEvent(EventEnum eventType, params object[] args)
		{
			// Each end event adds one, whatever its arguments are.
			SetStat("MercenaryTimes", TaskProgress + 1);
			base.OnEvent(eventType, args);
		}
	}
}
