/*
 * Counts every glory-match end in the "GloryTimes" stat, and keeps the task hidden until the glory
 * feature is unlocked.
 */
namespace GameClient
{
	public class GloryTimesChecker : TaskChecker
	{
		protected override EventEnum[] EventEnums
		{
			get
			{
				return new EventEnum[]
				{
					EventEnum.Game_Glory_End
				};
			}
		}

		public override int TaskProgress
		{
			get
			{
				return GetStat<int>("GloryTimes");
			}
		}

		public override bool IsShow(TaskInfo taskInfo)
		{
			if (base.IsShow(taskInfo))
			{
				// The base check must pass first; the unlock state alone cannot show the task.
				return Client.Glory.GetFunc().Unlocked;
			}
			return false;
		}

		protected override void OnEvent(EventEnum eventType, params object[] args)
		{
			// Each event adds one, whatever its arguments are.
			SetStat("GloryTimes", TaskProgress + 1);
			base.OnEvent(eventType, args);
		}
	}
}
