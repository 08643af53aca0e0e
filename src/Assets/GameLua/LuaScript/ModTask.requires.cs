/*
 * Loads task definitions from the "Task" table, builds a runtime info object for each normal or
 * daily task, and restores their statistics and reward flags from the login JSON and the system's
 * daily values. Each task's checker reads and writes one shared stat store per mode, and those
 * stores are backed by ModTask's encoded clong dictionaries. Every stat write also queues a socket
 * pack or updates one that is already pending. InitData must run before InitInfo, and ResetInfo
 * and ResetData undo them. A day-over event clears the daily statistics and re-enables the daily
 * tasks.
 */
using GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Security;
using XPlugin.Data.SQLite;
using XPlugin.Data.Json;
using System.Data.Common;
using Mono.Data.Sqlite;
using System.IO;
using clong = XPlugin.Security.AntiCheatValue.clong;

namespace GameClient
{
    /// <summary>
    /// Daily variant of a task: hangs its notify mark under the daily-task mark and counts progress
    /// in the shared daily stat store.
    /// </summary>
    public class DailyTaskInfo : TaskInfo
    {
        public DailyTaskInfo(TaskData data) : base(data) 
        {
            // InitInfo keeps only tasks whose checker is not null after this call.
            CreateChecker();
        }

        public override void Enable()
        {
            // The parent is set only when the task is not already enabled, so repeated Enable
            // calls do not re-parent the mark.
            if(!enabled)
                this.NotifyMark.SetParentNotify(Client.Task.DailyTaskNotifyMark);
            base.Enable();
        }

        protected override void CreateChecker()
        {
            // Every daily task gets the same DailyTaskStat instance, so all of them read and write
            // one DailyStatValue dictionary.
            TaskChecker = GameClient.TaskChecker.CreateChecker(Data.TaskType, Data.TaskParam, (int)Data.TaskGoal, DailyTaskStat.Create() as ITaskStat);
        }
    }

    public class DailyTaskStat : ITaskStat
    {
        /// <summary>
        /// Created lazily by Create and never replaced, so every later Create call returns this
        /// same object.
        /// </summary>
        protected static DailyTaskStat ins = null;

        public DailyTaskStat()
        {
        }

        public static DailyTaskStat Create()
        {
            if (ins == null) ins = new DailyTaskStat();
            return ins;
        }

        /// <summary>
        /// Read from Client.Task on each access, so once the daily dictionary is cleared, every key
        /// reads back as missing.
        /// </summary>
        public Dictionary<string, clong> Root
        {
            get { return Client.Task.DailyStatValue; }
        }

        public void SetStat(string key, object value)
        {
            // The raw value goes on the wire. Convert.ToInt64 throws on a value it cannot convert,
            // before the dictionary or the pack queue is touched.
            var v = JToken.Create(value);

            Root[key] = AntiCheatValue.clong.Encode( Convert.ToInt64(value));

            // Writes are coalesced: SetStat("k", 3) and then SetStat("k", 5) before the queue is
            // sent leave one pack holding ["k", 5].
            var pack = WsClient.Ins.Find(el => el.M == "Task" && el.A == "SetDailyTaskStat" && el.P[0] == key);
            if (pack != null)
            {
                pack.P[1] = v;
            }
            else
            {
                WsClient.Ins.AddPack(new PackItem
                {
                    M = "Task",
                    A = "SetDailyTaskStat",
                    P = new JArray { key, v }
                }, false);
            }
        }


        /// <summary>
        /// Returns the decoded long when the key exists, but a boxed int 0 when it is missing, so
        /// callers should convert the result rather than cast it.
        /// </summary>
        public object GetStat(string key)
        {
            AntiCheatValue.clong value;
            if (Root.TryGetValue(key, out value))
                return value.Value;
            return 0;
        }
    }

    /// <summary>
    /// Normal variant of a task: same wiring as the daily one, but it uses the normal notify mark
    /// and the StatValue store.
    /// </summary>
    public class NormalTaskInfo : TaskInfo
    {
        public NormalTaskInfo(TaskData data) : base(data) 
        {
            CreateChecker();
        }

        public override void Enable()
        {
            if (!enabled)
                this.NotifyMark.SetParentNotify(Client.Task.TaskNotifyMark);
            base.Enable();
        }

        protected override void CreateChecker()
        {
            TaskChecker = GameClient.TaskChecker.CreateChecker(Data.TaskType, Data.TaskParam, (int)Data.TaskGoal, NormalTaskStat.Create() as ITaskStat);
        }
    }

    public class NormalTaskStat : ITaskStat
    {
        protected static NormalTaskStat ins = null;

        public NormalTaskStat()
        {
        }

        public static NormalTaskStat Create()
        {
            if (ins == null) ins = new NormalTaskStat();
            return ins;
        }

        public Dictionary<string, clong> Root
        {
            get { return Client.Task.StatValue; }
        }

        public void SetStat(string key, object value)
        {
            var v = JToken.Create(value);

            Root[key] = AntiCheatValue.clong.Encode(Convert.ToInt64(value));

            var pack = WsClient.Ins.Find(el => el.M == "Task" && el.A == "SetTaskStat" && el.P[0] == key);
            if (pack != null)
            {
                pack.P[1] = v;
            }
            else
            {
                WsClient.Ins.AddPack(new PackItem
                {
                    M = "Task",
                    A = "SetTaskStat",
                    P = new JArray { key, v }
                }, false);
            }
        }

        public object GetStat(string key)
        {
            // Null Root yields null, unlike a missing key, which yields 0.
            if (Root == null)
                return null;
            AntiCheatValue.clong value;
            if (Root.TryGetValue(key, out value))
                return value.Value;
            return 0;
        }
    }

    public class ModTask : ClientModule
    {
        public NotifyMark TaskNotifyMark;

        public NotifyMark DailyTaskNotifyMark;

        /// <summary>
        /// Number of daily tasks already rewarded today. InitInfo adds one for each true daily
        /// reward flag, and the daily reset sets it back to zero.
        /// </summary>
        [NonSerialized]
        public int FinishedDailyTask;

        public Dictionary<string, clong> StatValue;

        public Dictionary<string, clong> DailyStatValue;

        /// <summary>
        /// Static definitions keyed by task ID, filled by InitData. Add throws if two rows share an
        /// ID.
        /// </summary>
        protected Dictionary<int, TaskData> taskDataList;

        /// <summary>
        /// Runtime infos keyed by task ID. They cover only normal and daily tasks whose checker was
        /// created.
        /// </summary>
        protected Dictionary<int, TaskInfo> taskInfoList;

        public ModTask()
        {
            TaskNotifyMark = new NotifyMark();
            DailyTaskNotifyMark = new NotifyMark();
            StatValue = new Dictionary<string, clong>();
            DailyStatValue = new Dictionary<string, clong>();
            taskDataList = new Dictionary<int, TaskData>();
            taskInfoList = new Dictionary<int, TaskInfo>();
        }

        /// <summary>
        /// Returns null for an unknown ID or for a task that was dropped because it had no checker.
        /// </summary>
        public TaskInfo this[int taskID]
        {
            get
            {
                TaskInfo taskInfo = null;
                taskInfoList.TryGetValue(taskID, out taskInfo);
                return taskInfo;
            }
        }

        public TaskData GetTaskData(int taskID)
        {
            TaskData data = null;
            taskDataList.TryGetValue(taskID, out data);
            return data;
        }

        /// <summary>
        /// Runs each matching task's checker first, so states are fresh, then puts Completed tasks
        /// ahead of all others. completedTaskList actually holds the non-Completed ones. Example:
        /// [A in progress, B completed, C rewarded] becomes [B, A, C].
        /// </summary>
        public List<TaskInfo> GetDisplayTask(TaskMode mode)
        {
            var taskList = new List<TaskInfo>();
            var completedTaskList = new List<TaskInfo>();
            foreach (var item in taskInfoList.Values)
            {
                if (item.Data.TaskMode == mode && item.ShouldDisplay)
                {
                    item.TaskChecker.Check();
                    if (item.State == TaskState.Completed)
                        taskList.Add(item);
                    else
                        completedTaskList.Add(item);
                }
            }
            taskList.AddRange(completedTaskList);
            return taskList;
        }

        /// <summary>
        /// Hands out the dictionary's live Values view, so adding or removing tasks while a caller
        /// enumerates it throws.
        /// </summary>
        internal IEnumerable<TaskInfo> GetEnumerator()
        {
            return taskInfoList.Values;
        }

        public override void InitData(DbAccess db)
        {
            TaskNotifyMark.SetParentNotify(Client.System.NotifyMarkToolBar);
            DailyTaskNotifyMark.SetParentNotify(Client.System.NotifyMarkToolBar);
            // Each row becomes one TaskData. A duplicate ID makes Add throw and stops loading.
            var reader = db.ReadFullTable("Task");
            while (reader.Read())
            {
                var data = new TaskData(reader);
                taskDataList.Add(data.ID, data);
            }
            Client.EventMgr.AddListener(EventEnum.System_OverDay, OnEvent);
        }

        /// <summary>
        /// The marks are replaced with fresh instances, so InitData must run again to parent them
        /// under the toolbar mark.
        /// </summary>
        public override void ResetData()
        {
            TaskNotifyMark = new NotifyMark();
            DailyTaskNotifyMark = new NotifyMark();
            taskDataList.Clear();
            TaskChecker.ClearRegistedChecker();
            Client.EventMgr.RemoveListener(EventEnum.System_OverDay, OnEvent);
        }

        /// <summary>
        /// Depends on taskDataList from InitData. A mode other than normal or daily skips the
        /// definition via continue.
        /// </summary>
        public override void InitInfo(JObject json)
        {
            foreach (var td in taskDataList.Values)
            {
                TaskInfo info = null;
                switch (td.TaskMode)
                {
                    case TaskMode.NormalTask:
                        info = new NormalTaskInfo(td);
                        break;
                    case TaskMode.DailyTask:
                        info = new DailyTaskInfo(td);
                        break;
                    default:
                        continue;
                }
                if (info.TaskChecker != null)
                    taskInfoList.Add(info.Data.ID, info);
            }

            // The stats use Add, so a second InitInfo call without ResetInfo in between throws on
            // the first repeated key.
            var taskJson = json["Task"].OptObject();
            var statJson = taskJson["Stat"].OptObject();
            if (statJson != null)
            {
                foreach (var item in statJson)
                    StatValue.Add(item.Name, AntiCheatValue.clong.Encode(item.AsLong()));
            }

            // Daily statistics come from the system module's per-day values, not from the task
            // JSON.
            statJson = Client.System.DailyValue["DailyTask"]["Stat"].OptObject();
            if (statJson != null)
            {
                foreach (var item in statJson)
                    DailyStatValue.Add(item.Name, AntiCheatValue.clong.Encode(item.AsLong()));
            }

            // Reward keys are task IDs as strings. int.Parse throws on a key that is not numeric,
            // and IDs with no info object are ignored.
            var rewardJson = taskJson["Reward"].GetObject();
            if (rewardJson != null)
            {
                foreach (var item in rewardJson)
                {
                    var task = this[int.Parse(item.Name)];
                    var v = item.AsBool();
                    if (task != null && v == true)
                        task.SetState(TaskState.Rewarded);
                }
            }

            // Example: {"101": true, "102": false} marks only task 101 as Rewarded and adds 1 to
            // the daily finished count.
            rewardJson = Client.System.DailyValue["DailyTask"]["Reward"].AsObject();
            foreach (var item in rewardJson)
            {
                var task = this[int.Parse(item.Name)];
                var v = item.AsBool();
                if (task != null && v == true)
                {
                    task.SetState(TaskState.Rewarded);
                    ++Client.Task.FinishedDailyTask;
                }
            }

            // Subscribed here and removed in ResetInfo, so listener registration follows the info
            // lifetime.
            Client.EventMgr.AddListener(EventEnum.Player_LevelUp, OnPlayerLevelUp);

            // Tasks are enabled only after their stats and reward states are restored.
            foreach (var item in taskInfoList.Values)
                item.Enable();
        }

        /// <summary>
        /// Each info is disabled before the dictionary is cleared, so no task stays enabled after
        /// reset.
        /// </summary>
        public override void ResetInfo()
        {
            foreach (var item in taskInfoList.Values)
                item.Disable();
            taskInfoList.Clear();
            FinishedDailyTask = 0;
            StatValue.Clear();
            DailyStatValue.Clear();

            Client.EventMgr.RemoveListener(EventEnum.Player_LevelUp, OnPlayerLevelUp);
        }

        protected void OnEvent(EventEnum eventEnum, object[] args)
        {
            ResetDailyTask();
        }

        /// <summary>
        /// Clears the daily statistics and count, then cycles each daily task through Disable and
        /// Enable. Normal tasks and StatValue are left untouched.
        /// </summary>
        public void ResetDailyTask()
        {
            FinishedDailyTask = 0;
            DailyStatValue.Clear();
            foreach (var item in taskInfoList.Values)
            {
                if (item.Data.TaskMode == TaskMode.DailyTask)
                {
                    item.Disable();
                    item.Enable();
                }
            }
        }

        /// <summary>
        /// Every task re-evaluates its state after a level-up, whatever its mode.
        /// </summary>
        protected void OnPlayerLevelUp(EventEnum eventEnum, object[] args)
        {
            foreach (var item in taskInfoList.Values)
                item.CheckState();
        }
    }
}
