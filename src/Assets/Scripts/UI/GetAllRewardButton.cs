/*
 * Claims every claimable reward of one task mode with one click and shows the merged result once.
 * OnClick sends one GetReward request per task whose CanGetReward is true and counts them in
 * sendTask. GetAllRewardOnDone counts each reply in getTask and merges successful rewards by item
 * ID into allRewards. When replies equal sends, it hands the list to UIInfo, opens the GetItem
 * dialog, then resets the list and both counters.
 */
using System.Collections.Generic;
using GameClient;
using UnityEngine;
using System;

namespace UI
{
    public class GetAllRewardButton : MonoBehaviour
    {
        public TaskMode TaskMode = TaskMode.NormalTask;
		
		private List<RewardItemInfo> allRewards = new List<RewardItemInfo>();
		
		private int getTask;
		private int sendTask;
		
        void OnClick()
        {
            List<TaskInfo> taskList = Client.Task.GetDisplayTask(TaskMode);

            if (taskList.Count <= 0)
            {
                return;
            }

            List<TaskInfo> canGetAll = new List<TaskInfo>();

            foreach (TaskInfo info in taskList)
            {
                if (info.CanGetReward == true)
				{
					canGetAll.Add(info);
				}
            }

			if (canGetAll.Count == 0)
			{
				DialogRootController.instance.ShowTipDialog("当前无奖励可以领取");
				return;
			}
			
            // Counters are reset before sending so replies from this click are compared only
            // against this click's requests.
            sendTask = 0;
			getTask = 0;
            for (int i = 0; i < canGetAll.Count; i++)
            {
                canGetAll[i].GetReward(GetAllRewardOnDone);
				sendTask++;
            }
        }
		
		public void GetAllRewardOnDone(bool isSuccess, List<RewardItemInfo> re)
		{
			getTask++;
			if (isSuccess == true)
			{
				for (int i = 0; i < re.Count; i++)
				{
					// Each returned item is folded into the entry with the same Data.ID or
					// appended; e.g. ID 5 x2 arriving while allRewards holds ID 5 x3 leaves one
					// entry x5.
					if (allRewards.Count == 0)
					{
						allRewards.Add(re[i]);
					}
                    else
                    {
                        for (int j = 0; j < allRewards.Count; j++)
                        {
                            if (re[i].Data.ID == allRewards[j].Data.ID)
                            {
                                var item = allRewards[j];
                                item.Amount += re[i].Amount.Value;
                                break;
                            }
                            else if (j == allRewards.Count - 1)
                            {
                                allRewards.Add(re[i]);
                                break;
                            }
                        }
                    }
				}
			}
			
			// A failed reply still counts toward getTask, so the dialog opens once all replies are
			// back, showing only what succeeded.
			if (getTask > 0 && getTask == sendTask)
			{
				UIInfo.ShowRewardItemInfoList = allRewards;
				DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
                
                allRewards.Clear();
                getTask = 0;
                sendTask = 0;
			}
		}
    }
}
