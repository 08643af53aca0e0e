/*
 * Drives one task through its states using a checker that subclasses create. Enable hooks
 * CheckState to the checker's complete and fail events and evaluates the state at once; Disable
 * unhooks them and returns the task to Locked. CheckState maps the enabled flag, player level and
 * checker completion onto Locked, Doing or Completed, and leaves Rewarded and Fail alone. SetState
 * keeps NotifyMark lit only while a reward is waiting. GetReward asks the server for the reward,
 * then marks the task Rewarded, applies item amounts and raises the matching event.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 任务：启用时启用检测器，检测器完成状态变化时更新任务状态；
    /// 停用时回到未开启状态
    /// </summary>
    public abstract class TaskInfo
    {
        public TaskData Data;

        /// <summary>
        /// Not assigned by this class. Enable, Disable, Progress, ProgressStr and ShouldDisplay all
        /// dereference it, so it must be set before any of them is used.
        /// </summary>
        public TaskChecker TaskChecker;

        public NotifyMark NotifyMark = new NotifyMark();

        /// <summary>
        /// 领奖成功
        /// </summary>
        public Action OnGetReward;

        /// <summary>
        /// Guards Enable and Disable so the event handlers are attached at most once and detached
        /// only when attached.
        /// </summary>
        protected bool enabled;

        public TaskState State { get; set; }

        public TaskInfo(TaskData data)
        {
            Data = data;
            State = TaskState.Locked;
        }

        /// <summary>
        /// 创建任务检测器
        /// </summary>
        protected abstract void CreateChecker();

        public bool CanGetReward
        {
            get { return State == TaskState.Completed; }
        }

        public int Progress
        {
            get { return TaskChecker.TaskProgress; }
        }

        public string ProgressStr
        {
            get { return TaskChecker.ProgressStr; }
        }

        public bool ShouldDisplay
        {
            get { return TaskChecker.IsShow(this); }
        }

        public virtual void Enable()
        {
            if (enabled)
                return;
            enabled = true;
            TaskChecker.OnTaskComplete += CheckState;
            TaskChecker.OnTaskFail += CheckState;
            TaskChecker.Enabled = true;
            CheckState();
        }

        public virtual void Disable()
        {
            if (!enabled)
                return;
            enabled = false;
            TaskChecker.OnTaskComplete -= CheckState;
            TaskChecker.OnTaskFail -= CheckState;
            TaskChecker.Enabled = false;
            NotifyMark.SetParentNotify(null);
            // The reset happens even from Rewarded or Fail, so a disabled task reads Locked even
            // if it had been rewarded.
            State = TaskState.Locked;
            NotifyMark.ChangeNotify(false);
        }

        /// <summary>
        /// 按检测器更新状态（已领奖、已失败的不变）
        /// </summary>
        public virtual void CheckState()
        {
            if (State == TaskState.Rewarded || State == TaskState.Fail)
                return;
            // Example: with RequireLevel 10 and a player at level 8, the task stays Locked even
            // when the checker is complete.
            if (!enabled || Client.Me.Level < Data.RequireLevel)
                SetState(TaskState.Locked);
            else if (TaskChecker.Completed)
                SetState(TaskState.Completed);
            else
                SetState(TaskState.Doing);
        }

        public virtual void SetState(TaskState state)
        {
            State = state;
            NotifyMark.ChangeNotify(state == TaskState.Completed);
        }

        /// <summary>
        /// 领取普通任务、每日任务的奖励：Task.GetTaskReward / Task.GetDailyTaskReward [任务ID] → [道具数量]
        /// </summary>
        public virtual void GetReward(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            if (!CanGetReward)
            {
                if (onDone != null)
                    onDone(false, null);
                return;
            }
            // Only DailyTask uses the daily endpoint, counter and event; every other TaskMode
            // takes the normal path.
            bool daily = Data.TaskMode == TaskMode.DailyTask;
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Task",
                A = daily ? "GetDailyTaskReward" : "GetTaskReward",
                P = new JArray { Data.ID },
                CallBack = pack =>
                {
                    List<RewardItemInfo> result = null;
                    if (pack.Success)
                    {
                        result = new List<RewardItemInfo>();
                        foreach (ItemInfo item in Data.RewardList)
                        {
                            result.Add(new RewardItemInfo(item));
                        }
                        // State becomes Rewarded before OnGetReward runs, so listeners already see
                        // the reward as taken.
                        SetState(TaskState.Rewarded);
                        if (OnGetReward != null)
                            OnGetReward();
                        // The first message element carries the server's item amounts, which the
                        // bag applies together with the reward list built above.
                        Client.Bag.ApplyItemAmount(pack.Msg[0].AsArray(), result);
                        if (daily)
                        {
                            ++Client.Task.FinishedDailyTask;
                            Client.EventMgr.SendEvent(EventEnum.Task_GetDailyTaskReward, Data.ID);
                        }
                        else
                        {
                            Client.EventMgr.SendEvent(EventEnum.Task_GetTaskReward, Data.ID);
                        }
                    }
                    // Called on failure too, with a null list.
                    if (onDone != null)
                        onDone(pack.Success, result);
                },
            });
        }
    }
}
