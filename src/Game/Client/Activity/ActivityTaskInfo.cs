/*
 * Ties a task to its ActivityInfo: its stats go through an ActivityTaskStat on the activity, it is
 * enabled only while the activity runs, and its reward is claimed with the Activity GetTaskReward
 * request.
 */
using XPlugin.Data.Json;
using System;

namespace GameClient
{
    public class ActivityTaskInfo:TaskInfo
    {
        public ActivityInfo Activity;

        public ActivityTaskInfo(ActivityInfo activity,TaskData data) : base(data)
        {
            Activity = activity;
            CreateChecker();
        }

        public override void Enable()
        {
            // The task's mark is parented under the activity's mark only when the task goes from
            // disabled to enabled.
            if (enabled == false)
                NotifyMark.SetParentNotify(Activity.NotifyMark);
            base.Enable();
        }
        protected override void CreateChecker()
        {
            TaskChecker = TaskChecker.CreateChecker(Data.TaskType, Data.TaskParam, (int)Data.TaskGoal, new ActivityTaskStat(Activity));
        }

        public override void CheckState()
        {
            // Outside the run window the task is disabled and its progress is not rechecked.
            if (Activity.IsBegin)
            {
                Enable();
                base.CheckState();
            }
            else
                Disable();
        }

        public override void GetReward(Action<bool, System.Collections.Generic.List<RewardItemInfo>> onDone = null)
        {
            // A task that cannot be claimed reports failure at once, without sending a request.
            if (CanGetReward == false)
            {
                if (onDone != null) onDone(false, null);
                return;
            }

            // Request parameters are the activity ID and the task ID. On success the rewards are
            // built from Data.RewardList, the task becomes Rewarded, the bag applies pack.Msg[0]
            // and an event is sent. onDone always runs, with null rewards on failure.
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Activity",
                A = "GetTaskReward",
                P = new JArray()
                {
                    Activity.ID,
                    Data.ID
                },
                CallBack = (pack) =>
                {
                    System.Collections.Generic.List<RewardItemInfo> result = null;
                    if (pack.Success)
                    {
                        result = new System.Collections.Generic.List<RewardItemInfo>();
                        foreach (ItemInfo item in Data.RewardList)
                        {
                            result.Add(new RewardItemInfo(item));
                        }
                        SetState(TaskState.Rewarded);
                        if(OnGetReward != null)
                        {
                            OnGetReward();
                        }
                        Client.Bag.ApplyItemAmount(pack.Msg[0].AsArray(), result);
                        Client.EventMgr.SendEvent(EventEnum.Activity_GetTaskReward, Activity.ID, Data.ID);
                    }
                    if (onDone != null)
                        onDone(pack.Success, result);
                },
            });
        }
    }
}
