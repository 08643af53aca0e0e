/*
 * Claims the daily guild reward on click. The red dot follows TodayGetGuildReward each time the
 * button is enabled. A successful claim hides the dot, hands the reward list and dialog title to
 * UIInfo, then opens the item dialog. A failed claim shows the state's message.
 */
using GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
	public class GuildRewardButton : MonoBehaviour
	{
		public GameObject redPoint;

		private void OnEnable()
		{
			this.redPoint.SetActive(!Client.Me.Guild.TodayGetGuildReward);
		}

		private void OnClick()
		{
			Client.Me.Guild.GetDailyReward(new Action<GuildOperationState, List<RewardItemInfo>>(this.GetRewardCallBack));
		}

		private void GetRewardCallBack(GuildOperationState state, List<RewardItemInfo> itemsList)
		{
			if (state == GuildOperationState.OK)
			{
				this.redPoint.SetActive(false);
				UIInfo.ShowRewardItemInfoList = itemsList;
				UIInfo.GetItemDialogTitle = "成功领取";
				DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
			}
			else
			{
				GuildCallBackMsg.ShowCallBack(state);
			}
		}
	}
}
