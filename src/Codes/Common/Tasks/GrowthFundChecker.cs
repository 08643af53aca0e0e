/*
 * Runs the purchase of a growth-fund pack tied to a task. It picks the pay order matching the
 * configured price, works out a purchase state, and on buying chains three steps: a server order
 * request, the platform payment and the reward claim. Each outcome reaches PayCallback as a pair
 * of flags, success and reward received. OnInitTaskInfo must set Info before the state, the order
 * request or the progress is read, since all of them dereference it without a check.
 */
using XPlugin.Data.Json;
using UnityEngine;
using System;

namespace GameClient
{
	public class GrowthFundChecker : TaskChecker
	{
		public TaskInfo Info;

		public PayOrderData OrderData;

		public override void SetTaskParam(string paramStr)
		{
			// The parameter is a price; if no growth-fund order has it, OrderData stays null and
			// the state becomes NoOrder.
			PayOrderInfo orderByTypeAndPrice = Client.IAP.GetOrderByTypeAndPrice(OrderType.GrowthFund, int.Parse(paramStr));
			if (orderByTypeAndPrice != null)
			{
				OrderData = orderByTypeAndPrice.Data;
			}
		}

		public override void OnInitTaskInfo(TaskInfo info, JObject json)
		{
			Info = info;
		}

		/// <summary>
		/// The checks run in a fixed priority and the first match wins, so a locked task that has
		/// also reached its goal reports Locked, not Limited.
		/// </summary>
		public GrowthFundState GetGrowthFundState()
		{
			if (Info.State == TaskState.Locked)
				return GrowthFundState.Locked;

			if (TaskProgress >= TaskGoal)
				return GrowthFundState.Limited;

			if (OrderData == null)
				return GrowthFundState.NoOrder;

			// Payment counts as unavailable only when orders are disabled and the cash tickets
			// also don't cover the price; either one alone lets the purchase go on.
			if (!Client.Config.IsOrderEnable && !Client.Bag.CheckCashTicket(OrderData.Price))
				return GrowthFundState.PayNotEnable;

			if (Client.IAP.PayPlugin.IsPaying)
				return GrowthFundState.IsPaying;

			return GrowthFundState.CanBuy;
		}

		public void Buy()
		{
			switch (GetGrowthFundState())
			{
				case GrowthFundState.Locked:
					UI.DialogRootController.instance.ShowTipDialog("活动礼包未开启，暂不可购买");
					break;
				case GrowthFundState.CanBuy:
					Pay(PayCallback);
					break;
				case GrowthFundState.Limited:
					UI.DialogRootController.instance.ShowTipDialog("已到达购买次数上限");
					break;
				case GrowthFundState.NoOrder:
					UI.DialogRootController.instance.ShowTipDialog("该价格无可用的订单");
					break;
				case GrowthFundState.IsPaying:
					UI.DialogRootController.instance.ShowTipDialog("正在支付中...");
					break;
				case GrowthFundState.PayNotEnable:
					UI.DialogRootController.instance.ShowTipDialog("支付功能未开启");
					break;
			}
		}

		/// <summary>
		/// ret false shows the failure tip. ret true with reward false offers a retry that asks for
		/// the reward again with this same callback, so the dialog can repeat until the reward
		/// arrives or the player cancels.
		/// </summary>
		private void PayCallback(bool ret, bool reward)
		{
			if (ret)
			{
				if (reward)
				{
					if (UI.AnnouncementDialog.instance != null)
					{
						UI.AnnouncementDialog.instance.UpdateInfo();
					}
					UI.DialogRootController.instance.ShowTipDialog("购买成功");
				}
				else
				{
					UI.MainNGUIController.Instance.OnError("未查询到相应订单，请稍后重试！\n如果充值成功但未到账，请联系客服！", "重试", () =>
					{
						Client.Activity.GetGrowthFundReward(PayCallback);
					}, "取消", null);
				}
			}
			else
			{
				UI.DialogRootController.instance.ShowTipDialog("购买失败");
			}
		}

		private void Pay(Action<bool, bool> onDone = null)
		{
			if (GetGrowthFundState() != GrowthFundState.CanBuy && onDone != null)
			{
				onDone(false, false);
			}
			else
			{
				// Every step before the reward claim reports (false, false) on failure; only
				// GetGrowthFundReward decides the final pair.
				RequestOrder(delegate(bool ret, PayOrderReq req)
				{
					if (ret)
					{
						Client.IAP.PayPlugin.Pay(req, delegate(bool success)
						{
							if (success)
							{
								Client.Activity.GetGrowthFundReward(onDone);
							}
							else if (onDone != null)
							{
								onDone(false, false);
							}
						});
					}
					else if (onDone != null)
					{
						onDone(false, false);
					}
				});
			}
		}

		private void RequestOrder(Action<bool, PayOrderReq> onDone)
		{
			string model; JArray param;
			// Only activity and activity-daily tasks are supported; both send the activity ID and
			// the task ID. Any other mode logs an error and reports (false, null) without sending
			// a request.
			switch (Info.Data.TaskMode)
			{
				case TaskMode.ActivityTask:
				{
					model = "Activity";
					param = new JArray() { (Info as ActivityTaskInfo).Activity.ID, Info.Data.ID };
					break;
				}
				case TaskMode.ActivityDailyTask:
				{
					model = "Activity";
					param = new JArray() { (Info as ActivityDailyTaskInfo).Activity.ID, Info.Data.ID };
					break;
				}
				default:
				{
					Debug.LogError("Not Support GrowthFund Task in " + Info.Data.TaskMode);
					if (onDone != null)
					{
						onDone(false, null);
					}
					return;
				}
			}

			var packItem = new PackItem
			{
				M = model,
				A = "RequestGrowthFundOrder",
				P = param,
				CallBack = delegate(PackItem pack)
				{
					PayOrderReq ret = null;
					if (pack.Success)
					{
						// The reply holds the order ID, which is looked up in Client.IAP, then the
						// channel name, the amount and an optional extra object, in that order.
						int orderId = pack.Msg[0].AsInt();
						PayOrderInfo orderInfo = Client.IAP[orderId];
						if (orderInfo != null)
						{
							string channelName = pack.Msg[1].AsString();
							float amount = pack.Msg[2].AsFloat();
							JObject extraData = pack.Msg[3].OptObject();
							ret = new PayOrderReq(orderInfo.Data, channelName, 1, amount, extraData);
						}
						else
						{
							Debug.LogError("[Client] GiftPackage OrderID=" + orderId + " Not Found!");
						}
					}

					if (onDone != null)
					{
						onDone(pack.Success, ret);
					}
				}
			};
			WsClient.Ins.AddPack(packItem, false);
		}

		public override int TaskProgress
		{
			get
			{
				// The key holds the task ID, so task 5 reads "5_GrowthFund" and each growth-fund
				// task keeps its own progress, which GetGrowthFundState compares with TaskGoal.
				return GetStat<int>(Info.Data.ID + "_GrowthFund");
			}
		}
	}
}
