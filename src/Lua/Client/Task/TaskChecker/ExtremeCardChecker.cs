/*
 * Uses the remaining days of the player's extreme card as task progress and re-evaluates it when
 * the card is obtained. The task is always shown, whatever the base rules say. The progress text
 * shows one day fewer than the stored count.
 */
using XLua;
using XPlugin.Data.Json;

namespace GameClient
{
	public class ExtremeCardChecker:TaskChecker
	{
		private static __Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
		public ExtremeCardChecker()
		{
			if (_c__Hotfix0_ctor != null){ _c__Hotfix0_ctor(this);return; }
		}
		
		private static __Gen_Hotfix_Delegate547 __Hotfix0_get_EventEnums;
		protected override global::GameClient.EventEnum[] EventEnums
		{
			get{ 
				if (__Hotfix0_get_EventEnums != null){ return(global::GameClient.EventEnum[])__Hotfix0_get_EventEnums.Invoke(this);}
				return new EventEnum[]{EventEnum.Player_GetExtremeCard};
			}
		}
		
		private static __Gen_Hotfix_Delegate4 __Hotfix0_get_TaskProgress;
		public override int TaskProgress
		{
			get{ 
			if (__Hotfix0_get_TaskProgress != null){ return (int)__Hotfix0_get_TaskProgress.Invoke(this);}
				return Client.Me.ExtremeCard.RemainDays;
			}
		}
		
		private static __Gen_Hotfix_Delegate11 __Hotfix0_IsShow;
		public override bool IsShow (TaskInfo taskInfo)
		{
			if (__Hotfix0_IsShow != null){ return (bool)__Hotfix0_IsShow.Invoke(this,taskInfo);}
			// Skips the base visibility check entirely.
			return true;
		}

		private static __Gen_Hotfix_Delegate8 __Hotfix0_get_ProgressStr;
		public override string ProgressStr
		{
			get{ 
			if (__Hotfix0_get_ProgressStr != null){ return (string)__Hotfix0_get_ProgressStr.Invoke(this);}
				int progress = TaskProgress;
				// Zero shows the not-bought text. Otherwise one day is subtracted for display, so
				// RemainDays 3 shows 2 days left.
				if(progress == 0)
					return "未购买";
				else return "剩余" + (progress - 1) + "天";
			}
		}
	}
}
