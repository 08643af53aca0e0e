/*
 * Reports how many daily tasks the player has finished, as counted by the task manager, and
 * re-evaluates when a daily task reward is collected. It stores no stat of its own, so progress
 * follows the manager's count directly.
 */
using XLua;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient
{
	public class FinishDailyTaskChecker:TaskChecker
	{
		private static __Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
		public FinishDailyTaskChecker()
		{
			if (_c__Hotfix0_ctor != null){ _c__Hotfix0_ctor(this);return; }
		}
		
		private static __Gen_Hotfix_Delegate547 __Hotfix0_get_EventEnums;
		protected override global::GameClient.EventEnum[] EventEnums
		{
			get{ 
				if (__Hotfix0_get_EventEnums != null){ return(global::GameClient.EventEnum[])__Hotfix0_get_EventEnums.Invoke(this);}
				return new EventEnum[]{EventEnum.Task_GetDailyTaskReward};
			}
		}
		
		private static __Gen_Hotfix_Delegate4 __Hotfix0_get_TaskProgress;
		public override int TaskProgress
		{
			get{ 
			if (__Hotfix0_get_TaskProgress != null){ return (int)__Hotfix0_get_TaskProgress.Invoke(this);}
				return Client.Task.FinishedDailyTask;
			}
		}
	}
}
