/*
 * Uses the player's current hero count as progress and re-evaluates it when a new hero is gained.
 * Because it reads the live count instead of a stored stat, heroes owned before the task began
 * also count.
 */
using XLua;
using XPlugin.Data.Json;

namespace GameClient
{
	public class GatherHeroChecker:TaskChecker
	{
		private static __Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
		public GatherHeroChecker()
		{
			if (_c__Hotfix0_ctor != null){ _c__Hotfix0_ctor(this);return; }
		}
		
		private static __Gen_Hotfix_Delegate547 __Hotfix0_get_EventEnums;
		protected override global::GameClient.EventEnum[] EventEnums
		{
			get{ 
				if (__Hotfix0_get_EventEnums != null){ return(global::GameClient.EventEnum[])__Hotfix0_get_EventEnums.Invoke(this);}
				return new EventEnum[]{ EventEnum.Hero_GetNewHero };
			}
		}
		
		private static __Gen_Hotfix_Delegate4 __Hotfix0_get_TaskProgress;
		public override int TaskProgress
		{
			get{ 
			if (__Hotfix0_get_TaskProgress != null){ return (int)__Hotfix0_get_TaskProgress.Invoke(this);}
				return Client.Me.MyHerosCount;
			}
		}
	}
}
