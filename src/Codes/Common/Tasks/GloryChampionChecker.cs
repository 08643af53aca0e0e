/*
 * Counts glory-match ends in which the player's score crosses the threshold given as the task
 * parameter, keeping the count in the "GloryChampion" stat.
 */
namespace GameClient
{
	public class GloryChampionChecker : TaskChecker
	{
		private int score;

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

		public override void SetTaskParam(string paramStr)
		{
			score = int.Parse(paramStr);
		}

		public override int TaskProgress
		{
			get
			{
				return GetStat<int>("GloryChampion");
			}
		}

		protected override void OnEvent(EventEnum eventType, params object[] args)
		{
			// args[0] is read as a bool, and counting only goes on when it is true.
			if ((bool)args[0])
			{
				// Only a crossing counts: with threshold 1000, old 950 and new 1020 adds one, but
				// a later end going from 1020 to 1100 adds nothing.
				if ((int)Client.Glory.Score >= score && Client.Glory.GloryInfo.OldScore < score)
				{
					SetStat("GloryChampion", TaskProgress + 1);
				}
			}
			base.OnEvent(eventType, args);
		}
	}
}
