/*
 * Counts successful mine operations of the configured type in a stat keyed by that type.
 */
namespace GameClient
{
	public class MineAttackChecker : TaskChecker
	{
		private int operationType;

		protected override EventEnum[] EventEnums
		{
			get
			{
				return new EventEnum[]
				{
					EventEnum.Game_Mine_End
				};
			}
		}

		public override void SetTaskParam(string paramStr)
		{
			operationType = int.Parse(paramStr);
		}

		public override int TaskProgress
		{
			get
			{
				return GetStat<int>("MineAttack_" + operationType);
			}
		}

		protected override void OnEvent(EventEnum eventType, params object[] args)
		{
			// Events with fewer than two arguments are dropped without calling the base handler.
			if (args.Length >= 2)
			{
				bool success = (bool)args[0];
				int target = (int)args[1];

				// Only successes whose target equals the parameter count; with parameter 2, a
				// successful target-2 event adds one and anything else adds nothing.
				if (success && target == operationType)
				{
					SetStat("MineAttack_" + operationType, TaskProgress + 1);
				}

				base.OnEvent(eventType, args);
			}
		}
	}
}
