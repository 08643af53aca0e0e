/*
 * Progress is the month card's remaining days, and the task is shown at all times.
 */
namespace GameClient
{
	public class MonthCardChecker : TaskChecker
	{
		protected override EventEnum[] EventEnums
		{
			get
			{
				return new EventEnum[]
				{
					EventEnum.Player_GetMonthCard
				};
			}
		}

		public override int TaskProgress
		{
			get
			{
				return Client.Me.MonthCard.RemainDays;
			}
		}

		public override bool IsShow(TaskInfo taskInfo)
		{
			return true;
		}

		public override string ProgressStr
		{
			get
			{
				var restDay = TaskProgress;
				// Zero remaining days shows the not-purchased label.
				if (restDay == 0)
				{
					return "未购买";
				}
				// The shown count is one below RemainDays, so 5 remaining days displays 4.
				return "剩余" + (restDay - 1) + "天";
			}
		}
	}
}
