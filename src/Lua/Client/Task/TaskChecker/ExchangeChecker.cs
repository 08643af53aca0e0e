/*
 * Runs an exchange task that trades configured cost items for the task's reward list, up to
 * TaskGoal times. SetTaskParam fills the cost list, and OnInitTaskInfo supplies the task info that
 * GetList, TaskProgress and Exchange need. GetExchangeState checks the limit and the owned item
 * amounts. Exchange sends an "Exchange" request through the socket client. On success it stores
 * the returned count, may mark the task rewarded, and applies the item changes to the bag.
 */
using XLua;
using System.Collections.Generic;
using System;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient
{
	public class ExchangeChecker:TaskChecker
	{
		public TaskInfo Info;
		public List<ItemInfo> CostList;
		private static __Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
		public ExchangeChecker()
		{
			// Created before the hotfix check, so the list exists even when a hotfix replaces the
			// constructor body.
			CostList = new List<ItemInfo>();
			if (_c__Hotfix0_ctor != null){ _c__Hotfix0_ctor(this);return; }
		}
		
		private static __Gen_Hotfix_Delegate565 __Hotfix0_get_GetList;
		public List<ItemInfo> GetList
		{
			get{ 
			if (__Hotfix0_get_GetList != null){ return (System.Collections.Generic.List<GameClient.ItemInfo>)__Hotfix0_get_GetList.Invoke(this);}
				return Info.Data.RewardList;
			}
		}
		
		private static __Gen_Hotfix_Delegate9 __Hotfix0_SetTaskParam;
		public override void SetTaskParam (string paramStr)
		{
			if (__Hotfix0_SetTaskParam != null){ __Hotfix0_SetTaskParam(this,paramStr);return; }
			// The parameter is a JSON array of [itemId, amount] pairs, for example
			// [[101,5],[102,1]] gives two cost entries. Entries are appended to the list rather
			// than replacing it.
			var arr = JArray.Parse(paramStr);
			foreach(JToken token in arr)
			{
				ItemInfo item = new ItemInfo(token[0].AsInt(),token[1].AsInt());
				CostList.Add(item);
			}
		}
		
		private static __Gen_Hotfix_Delegate18 __Hotfix0_OnInitTaskInfo;
		public override void OnInitTaskInfo (TaskInfo info, JObject json)
		{
			if (__Hotfix0_OnInitTaskInfo != null){ __Hotfix0_OnInitTaskInfo(this,info,json);return; }
			Info = info;
		}
		
		private static __Gen_Hotfix_Delegate566 __Hotfix0_GetExchangeState;
		public ExchangeState GetExchangeState()
		{
			if (__Hotfix0_GetExchangeState != null){ return (global::GameClient.ExchangeState)__Hotfix0_GetExchangeState.Invoke(this);}
			// The limit is checked first, so a task at its goal reports Limited even when items
			// are also short.
			if(TaskProgress >= TaskGoal)
				return ExchangeState.Limited;
			foreach(ItemInfo item in CostList)
			{
				// Returns on the first cost item whose owned amount is below the required amount.
				// An empty cost list gives CanExchange.
				if(item.Data.NowAmount < (int)item.Amount)
				{
					return ExchangeState.NoItem;
				}
			}
			return ExchangeState.CanExchange;
		}
		
		private static __Gen_Hotfix_Delegate9 __Hotfix0_Exchange;
		public void Exchange(Action<bool,List<RewardItemInfo>> onDone = null)
		{
			if (__Hotfix0_Exchange != null){ __Hotfix0_Exchange(this,onDone);return; }
			// If the local check fails, the callback gets false and null rewards, and no request
			// is sent.
			if(GetExchangeState() != ExchangeState.CanExchange)
			{
				if(onDone != null)
					onDone(false, null);
				return;
			}
			string mName;
			JArray arr;
			// Both activity modes send [activity ID, task ID] to the "Activity" module. Any other
			// mode logs an error and reports failure.
			switch(Info.Data.TaskMode)
			{
				case TaskMode.ActivityTask:
					mName = "Activity";
					arr = new JArray { (Info as ActivityTaskInfo).Activity.ID, Info.Data.ID};
				break;

				case TaskMode.ActivityDailyTask:
					mName = "Activity";
					arr = new JArray { (Info as ActivityDailyTaskInfo).Activity.ID, Info.Data.ID};
				break;

			default:
				UnityEngine.Debug.LogError("Not support exchange task in " + Info.Data.TaskMode);
				if(onDone != null)
					onDone(false, null);
				return;
			}
			WsClient.Ins.AddPack(new PackItem()
			{
				M = mName,
				A = "Exchange",
				P = arr,
				CallBack = (pack) => {
					List<RewardItemInfo> rewards = null;
					if(pack.Success)
					{
						// Reply fields used: [0] is the new exchange count, [1] is a flag that
						// moves the task to Rewarded, [2] holds cost item amounts and [3] holds
						// reward item amounts.
						TaskStat.Root[Info.Data.ID + "_Exchange"] = pack.Msg[0].AsInt();
						if(pack.Msg[1].AsBool())
						{
							Info.SetState(TaskState.Rewarded);
						}
						// Reward entries are built from the task's reward list and passed to the
						// bag along with the reward amounts. On failure, rewards stays null.
						rewards = new List<RewardItemInfo>();
						foreach(ItemInfo item in GetList)
						{
							rewards.Add(new RewardItemInfo(item));
						}
						Client.Bag.ApplyItemAmount(pack.Msg[2].AsArray(), null);
						Client.Bag.ApplyItemAmount(pack.Msg[3].AsArray(), rewards);
					}
					if(onDone != null)
						onDone(pack.Success, rewards);
				},
			});
		}
		
		private static __Gen_Hotfix_Delegate4 __Hotfix0_get_TaskProgress;
		public override int TaskProgress
		{
			get
			{
			if (__Hotfix0_get_TaskProgress != null){ return (int)__Hotfix0_get_TaskProgress.Invoke(this);}
				// The count is stored under "<taskId>_Exchange", the same key that the reply
				// handler writes.
				return GetStat<int>(Info.Data.ID + "_Exchange");
			}
		}
	}
}
