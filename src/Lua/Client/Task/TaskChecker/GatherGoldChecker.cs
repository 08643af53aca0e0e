/*
 * Adds up the gold gained. On each item-amount change for a gold-type item whose amount went up,
 * the increase is added to the stat "GatherGold", which is used as progress. Decreases are never
 * subtracted.
 */
using XLua;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient
{
	public class GatherGoldChecker:TaskChecker
	{
		private static __Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
		public GatherGoldChecker()
		{
			if (_c__Hotfix0_ctor != null){ _c__Hotfix0_ctor(this);return; }
		}
		
		private static __Gen_Hotfix_Delegate547 __Hotfix0_get_EventEnums;
		protected override global::GameClient.EventEnum[] EventEnums
		{
			get{ 
				if (__Hotfix0_get_EventEnums != null){ return(global::GameClient.EventEnum[])__Hotfix0_get_EventEnums.Invoke(this);}
				return new EventEnum[]{EventEnum.Item_AmountChange};
			}
		}
		
		private static __Gen_Hotfix_Delegate4 __Hotfix0_get_TaskProgress;
		public override int TaskProgress
		{
			get{ 
			if (__Hotfix0_get_TaskProgress != null){ return (int)__Hotfix0_get_TaskProgress.Invoke(this);}
				return GetStat<int>("GatherGold");
			}
		}
		
		private static __Gen_Hotfix_Delegate548 __Hotfix0_OnEvent;
		protected override void OnEvent (global::GameClient.EventEnum eventType, params object[] args)
		{
			if (__Hotfix0_OnEvent != null){ __Hotfix0_OnEvent(this,eventType,args);return; }
			// The arguments are read as [itemId, old amount, new amount]. For example, 100 to 250
			// adds 150, while 250 to 100 is skipped and the base handler is not called.
			if(args.Length > 2 && Client.Item[(int)args[0]].ItemType == ItemType.Gold && (int)args[1] < (int)args[2])
			{
				SetStat("GatherGold",TaskProgress + ((int)args[2] - (int)args[1]));
				base.OnEvent(eventType, args);
			}
		}
	}
}
