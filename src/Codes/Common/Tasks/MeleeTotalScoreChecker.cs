/*
 * Progress is today's total melee score read straight from the melee module, so no stat is kept;
 * the task stays hidden until melee is unlocked.
 */
namespace GameClient
{
	public class MeleeTotalScoreChecker : TaskChecker
	{
		protected override EventEnum[] EventEnums
		{
			get
			{
				return new EventEnum[]
				{
					EventEnum.Game_Melee_End
				};
			}
		}

		public override bool IsShow(TaskInfo taskInfo)
		{
			if (base.IsShow(taskInfo))
			{
				return Client.Melee.GetFunc().Unlocked;
			}
			return false;
		}

		public override int TaskProgress
		{
			get
			{
				return Client.Melee.TodayTotalScore;
			}
		}
	}
}
