/*
 * Uses the owned amount of one item as progress. SetTaskParam turns the item ID into its data, and
 * amount-change events reach the base handler only for that item. Progress is read live, so items
 * held before the task began count too.
 */
using XLua;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient
{
	public class GatherItemChecker:TaskChecker
	{
		private ItemData item;
		private static __Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
		public GatherItemChecker()
		{
			if (_c__Hotfix0_ctor != null){ _c__Hotfix0_ctor(this);return; }
		}
		
		private static __Gen_Hotfix_Delegate547 __Hotfix0_get_EventEnums;
		protected override global::GameClient.EventEnum[] EventEnums
		{
			get{ 
				if (__Hotfix0_get_EventEnums != null){ return(global::GameClient.EventEnum[])__Hotfix0_get_EventEnums.Invoke(this);}
				return new EventEnum[]{ EventEnum.Item_AmountChange };
			}
		}
		
		private static __Gen_Hotfix_Delegate9 __Hotfix0_SetTaskParam;
		public override void SetTaskParam (string paramStr)
		{
			if (__Hotfix0_SetTaskParam != null){ __Hotfix0_SetTaskParam(this,paramStr);return; }
			// Must run before TaskProgress or OnEvent, because both read item.
			item = Client.Item[int.Parse(paramStr)];
		}
		
		private static __Gen_Hotfix_Delegate4 __Hotfix0_get_TaskProgress;
		public override int TaskProgress
		{
			get{ 
			if (__Hotfix0_get_TaskProgress != null){ return (int)__Hotfix0_get_TaskProgress.Invoke(this);}
				return item.NowAmount;
			}
		}
		
		private static __Gen_Hotfix_Delegate548 __Hotfix0_OnEvent;
		protected override void OnEvent (EventEnum eventType, params object[] args)
		{
			if (__Hotfix0_OnEvent != null){ __Hotfix0_OnEvent(this,eventType,args);return; }
			// Changes to any other item are filtered out here, and the first argument must be a
			// boxed int.
			if(args.Length >= 1 && (int)args[0] == item.ID)
			{
				base.OnEvent (eventType, args);
			}
		}
	}
}
