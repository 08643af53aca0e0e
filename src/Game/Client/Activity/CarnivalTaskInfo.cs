/*
 * A carnival variant of ActivityTaskInfo whose stats go through CarnivalTaskInfoStat. Its reward
 * claim uses the Carnival GetTaskReward request, addressed by the carnival activity ID, day, index
 * and task ID held in that stat object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    public partial class CarnivalTaskInfo: ActivityTaskInfo
    {
        protected override void CreateChecker()
        {
            TaskChecker = TaskChecker.CreateChecker(Data.TaskType, Data.TaskParam, (int)Data.TaskGoal, new CarnivalTaskInfoStat(Activity));
        }
        public override void GetReward(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            // An unclaimable task fails immediately, without sending a request.
            if (CanGetReward == false)
            {
                if (onDone != null) onDone(false, null);
                return;
            }
            // The carnival IDs are read from the stat object that CreateChecker gave the checker.
            CarnivalTaskInfoStat stat = TaskChecker.TaskStat as CarnivalTaskInfoStat;
            int CarnivalActivityId= stat.carnivalActivityID;
            int day = stat.day;
            int index = stat.index;
            int taskId = stat.taskId;
            

            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Carnival",
                A = "GetTaskReward",
                P = new JArray()
                {
                    CarnivalActivityId,
                    day,
                    index,
                    taskId
                },
                CallBack = pack =>
                {
                    List<RewardItemInfo> result = null;
                    // Success handling matches ActivityTaskInfo, except that the event also
                    // carries Activity.Type and the carnival's TaskProgress counter rises by one
                    // for each claimed reward.
                    if (pack.Success)
                    {
                        result = new List<RewardItemInfo>();
                        foreach (ItemInfo item in Data.RewardList)
                        {
                            result.Add(new RewardItemInfo(item));
                        }
                        SetState(TaskState.Rewarded);
                        if (OnGetReward != null)
                        {
                            OnGetReward();
                        }

                        Client.Bag.ApplyItemAmount(pack.Msg[0].AsArray(), result);
                        Client.EventMgr.SendEvent(EventEnum.Activity_GetTaskReward, Activity.ID, Data.ID, Activity.Type);
                        
                        Client.Carnival.Activity.TaskProgress++;
                    }

                    if (onDone != null)
                        onDone(pack.Success, result);
                }
            });
        }
    }
}
