/*
 * Counts wins of one campaign. SetTaskParam stores the campaign ID, and each campaign-win event
 * whose first argument matches it adds one to the stat "FinishCampaign_<id>", which TaskProgress
 * reads. Because the key includes the ID, checkers for different campaigns keep separate counts.
 */
using XLua;
using XPlugin.Data.Json;

namespace GameClient
{
	public class FinishCampaignChecker:TaskChecker
	{
		private int campaignID;
		private static __Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
		public FinishCampaignChecker()
		{
			if (_c__Hotfix0_ctor != null){ _c__Hotfix0_ctor(this);return; }
		}
		
		private static __Gen_Hotfix_Delegate547 __Hotfix0_get_EventEnums;
		protected override global::GameClient.EventEnum[] EventEnums
		{
			get{ 
				if (__Hotfix0_get_EventEnums != null){ return(global::GameClient.EventEnum[])__Hotfix0_get_EventEnums.Invoke(this);}
				return new EventEnum[]{ EventEnum.Game_Campaign_Win };
			}
		}
		
		private static __Gen_Hotfix_Delegate9 __Hotfix0_SetTaskParam;
		public override void SetTaskParam (string paramStr)
		{
			if (__Hotfix0_SetTaskParam != null){ __Hotfix0_SetTaskParam(this,paramStr);return; }
			campaignID = int.Parse(paramStr);
		}
		
		private static __Gen_Hotfix_Delegate4 __Hotfix0_get_TaskProgress;
		public override int TaskProgress
		{
			get{ 
			if (__Hotfix0_get_TaskProgress != null){ return (int)__Hotfix0_get_TaskProgress.Invoke(this);}
				return GetStat<int>("FinishCampaign_" + campaignID);
			}
		}
		
		private static __Gen_Hotfix_Delegate548 __Hotfix0_OnEvent;
		protected override void OnEvent (EventEnum eventType, params object[] args)
		{
			if (__Hotfix0_OnEvent != null){ __Hotfix0_OnEvent(this,eventType,args);return; }
			// Events with no arguments or with another campaign's ID are ignored and never reach
			// the base handler. The first argument must be a boxed int, or the cast throws.
			if(args.Length >= 1 && campaignID == (int)args[0])
			{
				SetStat("FinishCampaign_" + campaignID, TaskProgress + 1);
				base.OnEvent (eventType, args);
			}
		}
	}
}
