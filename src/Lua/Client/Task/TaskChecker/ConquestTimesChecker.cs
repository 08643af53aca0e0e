/*
 * Counts finished conquest games for a task. It listens only for the conquest-end event, adds one
 * to the stored "ConquestTimes" stat each time, and reports that stat as progress. The task is
 * visible only when the conquest feature is unlocked. Every member first runs its static hotfix
 * delegate when one is assigned, and then skips the C# body.
 */
using XLua;
using XPlugin.Data.Json;

namespace GameClient
{
	public class ConquestTimesChecker:TaskChecker
	{
		private static __Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
		public ConquestTimesChecker()
		{
			if (_c__Hotfix0_ctor != null){ _c__Hotfix0_ctor(this);return; }
		}
		
		private static __Gen_Hotfix_Delegate547 __Hotfix0_get_EventEnums;
		protected override global::GameClient.EventEnum[] EventEnums
		{
			get{ 
				if (__Hotfix0_get_EventEnums != null){ return(global::GameClient.EventEnum[])__Hotfix0_get_EventEnums.Invoke(this);}
				return new EventEnum[]{EventEnum.Game_Conquest_End};
			}
		}
		
		private static __Gen_Hotfix_Delegate4 __Hotfix0_get_TaskProgress;
		public override int TaskProgress
		{
			get{ 
			if (__Hotfix0_get_TaskProgress != null){ return (int)__Hotfix0_get_TaskProgress.Invoke(this);}
				return GetStat<int>("ConquestTimes");
			}
		}
		
		private static __Gen_Hotfix_Delegate11 __Hotfix0_IsShow;
		public override bool IsShow (TaskInfo taskInfo)
		{
			if (__Hotfix0_IsShow != null){ return (bool)__Hotfix0_IsShow.Invoke(this,taskInfo);}
			// A task that the base rules hide stays hidden; otherwise the conquest feature's
			// unlock flag decides.
			if(base.IsShow(taskInfo))
				return Client.Conquest.GetFunc().Unlocked;
			return false;
		}
		
		private static __Gen_Hotfix_Delegate548 __Hotfix0_OnEvent;
		protected override void OnEvent (EventEnum eventType, params object[] args)
		{
			if (__Hotfix0_OnEvent != null){ __Hotfix0_OnEvent(this,eventType,args);return; }
			// Reads the current count through TaskProgress and stores it plus one, so 4 becomes 5.
			// The base handler then runs with the same arguments.
			SetStat("ConquestTimes", TaskProgress + 1);
			base.OnEvent (eventType, args);
		}
	}
}
