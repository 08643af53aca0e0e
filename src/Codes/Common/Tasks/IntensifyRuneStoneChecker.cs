/*
 * Adds up equipment intensification levels gained into the "IntensifyRuneStone" stat, and keeps
 * the task hidden until intensification is unlocked.
 */
namespace GameClient
{
	public class IntensifyRuneStoneChecker : TaskChecker
	{
		protected override EventEnum[] EventEnums
		{
			get
			{
				return new EventEnum[]
				{
					EventEnum.Hero_IntensifyEquipment
				};
			}
		}

		public override int TaskProgress
		{
			get
			{
				return GetStat<int>("IntensifyRuneStone");
			}
		}

		public override bool IsShow(TaskInfo taskInfo)
		{
			if (base.IsShow(taskInfo))
			{
				return Client.RuneStone.GetIntensifyFunc().Unlocked;
			}
			return false;
		}

		protected override void OnEvent(EventEnum eventType, params object[] args)
		{
			// args[2] and args[3] are the previous and new levels. Events with fewer than four
			// arguments, or with no gain, never reach the base handler.
			if (args.Length >= 4)
			{
				int prevLevel = (int)args[2];
				int curLevel = (int)args[3];
				if (curLevel > prevLevel)
				{
					// The full gain is added: a jump from level 3 to level 6 adds 3.
					SetStat("IntensifyRuneStone", TaskProgress + (curLevel - prevLevel));
					base.OnEvent(eventType, args);
				}
			}
		}
	}
}
