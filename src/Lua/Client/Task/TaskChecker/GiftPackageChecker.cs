/*
 * Runs a paid gift-package task. SetTaskParam finds the gift-package order that matches a price,
 * and OnInitTaskInfo keeps the task info. GetGiftPackageState checks, in order, the lock, the
 * purchase limit, the order, payment availability and any payment already in progress.
 * BuyGiftPackage chains three asynchronous steps: it requests an order from the server, pays
 * through the payment plugin, and asks the activity manager for the reward. onDone receives false
 * and null from whichever step fails.
 */
using XLua;
using System.Collections.Generic;
using System;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient
{
	public class GiftPackageChecker:TaskChecker
	{
		public TaskInfo Info;
		public PayOrderData OrderData;
		private static __Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
		public GiftPackageChecker()
		{
			if (_c__Hotfix0_ctor != null){ _c__Hotfix0_ctor(this);return; }
		}
		
		private static __Gen_Hotfix_Delegate9 __Hotfix0_SetTaskParam;
		public override void SetTaskParam (string paramStr)
		{
			if (__Hotfix0_SetTaskParam != null){ __Hotfix0_SetTaskParam(this,paramStr);return; }
			// The parameter is a price. If no gift-package order has that price, OrderData stays
			// null and the state becomes NoOrder.
			var orderInfo = Client.IAP.GetOrderByTypeAndPrice(OrderType.GiftPackage, int.Parse(paramStr));
			if(orderInfo != null)
				OrderData = orderInfo.Data;
		}
		
		private static __Gen_Hotfix_Delegate18 __Hotfix0_OnInitTaskInfo;
		public override void OnInitTaskInfo (TaskInfo info, JObject json)
		{
			if (__Hotfix0_OnInitTaskInfo != null){ __Hotfix0_OnInitTaskInfo(this,info,json);return; }
			Info = info;
		}
		
		private static __Gen_Hotfix_Delegate567 __Hotfix0_GetGiftPackageState;
		public GiftPackageState GetGiftPackageState()
		{
			if (__Hotfix0_GetGiftPackageState != null){ return (global::GameClient.GiftPackageState)__Hotfix0_GetGiftPackageState.Invoke(this);}
			// The order of checks decides which reason is reported, so a locked task reports
			// Locked even when it is also at its limit.
			if(Info.State == TaskState.Locked)
				return GiftPackageState.Locked;
			if(TaskProgress >= TaskGoal)
				return GiftPackageState.Limited;
			if(OrderData == null)
				return GiftPackageState.NoOrder;
			// Payment counts as unavailable only when orders are disabled and CheckCashTicket also
			// fails for the price.
			if(!Client.Config.IsOrderEnable && !Client.Bag.CheckCashTicket(OrderData.Price))
				return GiftPackageState.PayNotEnable;
			if(Client.IAP.PayPlugin.IsPaying)
				return GiftPackageState.IsPaying;
			return GiftPackageState.CanBuy;
		}
		
		private static __Gen_Hotfix_Delegate9 __Hotfix0_BuyGiftPackage;
		public void BuyGiftPackage(Action<bool,List<RewardItemInfo>> onDone = null)
		{
			if (__Hotfix0_BuyGiftPackage != null){ __Hotfix0_BuyGiftPackage(this,onDone);return; }
			// Nothing is sent unless the state is CanBuy.
			if(GetGiftPackageState() != GiftPackageState.CanBuy)
			{
				if(onDone != null)
					onDone(false, null);
				return;
			}
			RequestOrder((ret, req)=>{
				if(!ret)
				{
					if(onDone != null)
						onDone(false,null);
					return;
				}
				Client.IAP.PayPlugin.Pay(req, (success)=>{
					if(!success)
					{
						if(onDone != null)
							onDone(false,null);
						return;
					}
					// onDone is passed straight through, so the final success flag and reward list
					// come from the activity manager.
					Client.Activity.GetGiftPackageReward(onDone);
				});
			});
		}
		
		private static __Gen_Hotfix_Delegate9 __Hotfix0_RequestOrder;
		private void RequestOrder(Action<bool,PayOrderReq> onDone)
		{
			if (__Hotfix0_RequestOrder != null){ __Hotfix0_RequestOrder(this,onDone);return; }
			string mName;
			JArray arr;
			// Only the two activity task modes can request an order. Both send [activity ID, task
			// ID] to the "Activity" module.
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
					UnityEngine.Debug.LogError("Not Support GiftPackage Task in " + Info.Data.TaskMode);
					if(onDone != null)
						onDone(false,null);
					return;
			}
			WsClient.Ins.AddPack(new PackItem()
			{
				M = mName,
				A = "RequestGiftPackageOrder",
				P = arr,
				CallBack = (pack) => {
					PayOrderReq req = null;
					if(pack.Success)
					{
						// Reply fields used: [0] is an order ID looked up in IAP, [1] is the order
						// string, [2] is the price and [3] is an optional object of activity data.
						// The request quantity is always 1.
						int orderID = pack.Msg[0].AsInt();
						var orderInfo = Client.IAP[orderID];
						if(orderInfo != null)
						{
							string orderStr =  pack.Msg[1].AsString();
							float price =  pack.Msg[2].AsFloat();
							JObject actInfo =  pack.Msg[3].OptObject();
							req = new PayOrderReq(orderInfo.Data, orderStr, 1, price, actInfo);
						}
						else
						{
							UnityEngine.Debug.LogError("[Client] GiftPackage OrderID=" + orderID + " Not Found!");
						}
					}
					// onDone receives the server's success flag. req is null unless the order ID
					// was found in IAP.
					if(onDone != null)
						onDone(pack.Success, req);
				},
			});
		}
		
		private static __Gen_Hotfix_Delegate4 __Hotfix0_get_TaskProgress;
		public override int TaskProgress
		{
			get
			{
			if (__Hotfix0_get_TaskProgress != null){ return (int)__Hotfix0_get_TaskProgress.Invoke(this);}
				// The purchase count is stored under "<taskId>_GiftPackage" and compared with
				// TaskGoal to decide Limited.
				return GetStat<int>(Info.Data.ID + "_GiftPackage");
			}
		}
	}
}
