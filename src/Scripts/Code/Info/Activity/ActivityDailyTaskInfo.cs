/*
 * Tracks one daily task inside an activity: it builds a checker whose progress is stored per
 * activity, links its notification mark under the activity's mark, and stays enabled only while
 * the activity is running. A day-rollover event clears the activity's daily stats and resets the
 * task to Rewarded or Locked, based on a per-day reward flag kept in Client.System.DailyValue,
 * then re-checks state. Claiming a reward sends a request through WsClient. On success the task is
 * marked Rewarded, which also writes that flag, and the returned item amounts are applied to the
 * bag.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;

namespace GameClient
{
    public class ActivityDailyTaskInfo : TaskInfo
    {
        public ActivityInfo Activity;

        public ActivityDailyTaskInfo(ActivityInfo activity, TaskData data)
            : base(data)
        {
            Activity = activity;
            // Called after Activity is assigned because the checker's stat source is built from
            // Activity.
            CreateChecker();
        }

        public override void Enable()
        {
            // Checked before base.Enable runs, so the mark is linked under the activity's mark
            // only when the task was not yet enabled.
            if (!enabled)
            {
                NotifyMark.SetParentNotify(Activity.NotifyMark);
            }
            base.Enable();
            // The day-rollover listener is added on each Enable and removed in Disable, so
            // rollover handling only runs while the task is enabled.
            Client.EventMgr.AddListener(EventEnum.System_OverDay, _OnOverDay);
        }
        public override void Disable()
        {
            base.Disable();
            Client.EventMgr.RemoveListener(EventEnum.System_OverDay, _OnOverDay);
        }

        protected override void CreateChecker()
        {
            // Progress reads and writes go through ActivityDailyTaskStat, so they land in the
            // activity's DailyStatValue.
            TaskChecker = TaskChecker.CreateChecker(
                Data.TaskType, Data.TaskParam, (int)Data.TaskGoal, new ActivityDailyTaskStat(Activity));
        }

        public override void CheckState()
        {
            // Outside the activity's start/end window the task is disabled and its state is not
            // re-evaluated.
            if (Activity.IsBegin)
            {
                Enable();
                base.CheckState();
            }
            else
            {
                Disable();
            }
        }

        public override void SetState(TaskState state)
        {
            base.SetState(state);
            // Mirrors the state into the per-day flag: only Rewarded stores true, and any other
            // state stores false.
            IsRewarded = state == TaskState.Rewarded;
        }

        private void _OnOverDay(EventEnum eventEnum, object[] param)
        {
            Activity.DailyStatValue.Clear();
            // The flag is read before SetState rewrites it, so a task claimed earlier stays
            // Rewarded and every other task drops back to Locked before CheckState re-evaluates
            // it.
            if (IsRewarded)
            {
                SetState(TaskState.Rewarded);
            }
            else
            {
                SetState(TaskState.Locked);
            }
            CheckState();
        }

        public bool IsRewarded
        {
            get
            {
                // The path is DailyValue["Activity"][activity ID]["Reward"][task ID], and any
                // missing level reads as not rewarded.
                var rewardJson = Client.System.DailyValue["Activity"].GetObject();
                if (rewardJson == null)
                {
                    return false;
                }
                var activityJson = rewardJson[Activity.ID.ToString()].GetObject();
                if (activityJson == null)
                {
                    return false;
                }
                var itemJson = activityJson["Reward"].GetObject();
                if (itemJson == null)
                {
                    return false;
                }
                return itemJson[Data.ID.ToString()].OptBool(false);
            }
            set
            {
                // Creates each missing level on the way down so the write always has a container;
                // a first claim for activity 3, task 12 builds Activity, then "3", then Reward,
                // then "12" = true.
                var rewardJson = Client.System.DailyValue["Activity"].GetObject();
                if (rewardJson == null)
                {
                    rewardJson = new JObject();
                    Client.System.DailyValue["Activity"] = rewardJson;
                }
                var activityJson = rewardJson[Activity.ID.ToString()].GetObject();
                if (activityJson == null)
                {
                    activityJson = new JObject();
                    rewardJson[Activity.ID.ToString()] = activityJson;
                }
                var itemJson = activityJson["Reward"].GetObject();
                if (itemJson == null)
                {
                    itemJson = new JObject();
                    activityJson["Reward"] = itemJson;
                }
                itemJson[Data.ID.ToString()] = value;
            }
        }
        public override void GetReward(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            // A rejected claim reports failure with a null list and sends nothing.
            if (!CanGetReward)
            {
                if (onDone != null)
                {
                    onDone(false, null);
                }
                return;
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Activity",
                A = "GetTaskReward",
                P = new JArray { Activity.ID, Data.ID },
                CallBack = pack =>
                {
                    List<RewardItemInfo> rewardList = null;
                    if (pack.Success)
                    {
                        // The reward list is built from the task's configured rewards, and the
                        // response's first message array is handed to the bag along with it.
                        rewardList = new List<RewardItemInfo>();
                        foreach (var itemData in Data.RewardList)
                        {
                            rewardList.Add(new RewardItemInfo(itemData));
                        }

                        SetState(TaskState.Rewarded);
                        if (OnGetReward != null)
                        {
                            OnGetReward();
                        }
                        Client.Bag.ApplyItemAmount(pack.Msg[0].AsArray(), rewardList);
                        Client.EventMgr.SendEvent(EventEnum.Activity_GetTaskReward, Activity.ID, Data.ID);
                    }
                    if (onDone != null)
                    {
                        // Called for both outcomes; on failure the list is null.
                        onDone(pack.Success, rewardList);
                    }
                }
            },false);
        }
    }
}
