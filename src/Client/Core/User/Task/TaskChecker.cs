/*
 * Task progress watchers: a checker is created from a task type name by reflection, and enabling
 * it subscribes it to its subclass's events and records it in a static list. Every event, and
 * enabling itself, re-runs Check, which compares TaskProgress with TaskGoal and raises
 * OnTaskComplete or OnTaskFail only when the completed flag flips. Subclasses supply TaskProgress,
 * EventEnums and optional parameter parsing, and a shared ITaskStat stores per-task counters.
 * Disabling a checker, or calling ClearRegistedChecker, drops its listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 任务检测器：任务类型X对应类XChecker，启用时监听EventEnums中的事件，
    /// 事件到来时检测进度是否达到目标
    /// </summary>
    public abstract class TaskChecker
    {
        /// <summary>
        /// 已启用（注册了事件监听）的检测器
        /// </summary>
        private static List<TaskChecker> registedChecker = new List<TaskChecker>();

        /// <summary>
        /// 任务类型 → 检测器类
        /// </summary>
        private static Dictionary<string, Type> checkerTypes = new Dictionary<string, Type>();

        /// <summary>
        /// 按任务类型创建检测器，类型不存在时返回null
        /// </summary>
        public static TaskChecker CreateChecker(string type, string param, int goal, ITaskStat stat)
        {
            Type checkerType;
            if (!checkerTypes.TryGetValue(type, out checkerType))
            {
                // E.g. type "TotalCampaignRank" resolves to GameClient.TotalCampaignRankChecker in
                // this assembly; abstract classes and classes that are not checkers count as
                // missing.
                checkerType = typeof(TaskChecker).Assembly.GetType("GameClient." + type + "Checker");
                if (checkerType != null && (checkerType.IsAbstract || !checkerType.IsSubclassOf(typeof(TaskChecker))))
                    checkerType = null;
                // Misses are cached as null too, so an unknown type is searched for once but
                // logged on every call.
                checkerTypes[type] = checkerType;
            }
            if (checkerType == null)
            {
                Debug.LogError("TaskChecker type " + type + " not exist!");
                return null;
            }
            // The found class needs a public parameterless constructor for Activator to build it.
            var checker = (TaskChecker)Activator.CreateInstance(checkerType);
            checker.Init(param, goal, stat);
            return checker;
        }

        public static T CreateChecker<T>(string param, int goal, ITaskStat stat) where T : TaskChecker, new()
        {
            var checker = new T();
            checker.Init(param, goal, stat);
            return checker;
        }

        /// <summary>
        /// 没有配置条件时的检测器：永远不会完成
        /// </summary>
        public static TaskChecker CreateDefaultChecker()
        {
            return CreateChecker<NotOpenChecker>(string.Empty, 1, null);
        }

        /// <summary>
        /// 停用所有已启用的检测器（客户端重置时）
        /// </summary>
        public static void ClearRegistedChecker()
        {
            // Iterates over a copy because turning a checker off removes it from registedChecker.
            foreach (var checker in registedChecker.ToArray())
            {
                checker.Enabled = false;
            }
            registedChecker.Clear();
        }

        protected int goal;

        private bool enabled;

        private EventEnum[] listenEvents;

        public ITaskStat TaskStat { get; protected set; }

        public bool Completed { get; private set; }

        public event Action OnTaskComplete;

        public event Action OnTaskFail;

        /// <summary>
        /// The goal and stat are set before SetTaskParam so that an override can read them.
        /// </summary>
        protected void Init(string param, int goal, ITaskStat stat)
        {
            this.goal = goal;
            TaskStat = stat;
            SetTaskParam(param);
        }

        /// <summary>
        /// 需要监听的事件
        /// </summary>
        protected virtual EventEnum[] EventEnums
        {
            // With no events, a checker is checked only when it is enabled or when Check is called
            // directly.
            get { return new EventEnum[0]; }
        }

        public abstract int TaskProgress { get; }

        public virtual int TaskGoal
        {
            get { return goal; }
        }

        public virtual string ProgressStr
        {
            // Progress is capped for display: 7 against a goal of 5 shows "5/5".
            get { return Math.Min(TaskProgress, TaskGoal) + "/" + TaskGoal; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                // Repeated sets are ignored, so listeners are never added twice.
                if (enabled == value)
                    return;
                enabled = value;
                if (enabled)
                {
                    // The array is kept so that the same events are unsubscribed later, since
                    // EventEnums may build a new array on every read.
                    listenEvents = EventEnums;
                    foreach (var e in listenEvents)
                        Client.EventMgr.AddListener(e, OnListenEvent);
                    registedChecker.Add(this);
                    OnEnable();
                    // An immediate check lets a task whose progress already meets the goal
                    // complete at once.
                    Check();
                }
                else
                {
                    foreach (var e in listenEvents)
                        Client.EventMgr.RemoveListener(e, OnListenEvent);
                    registedChecker.Remove(this);
                    OnDisable();
                }
            }
        }

        /// <summary>
        /// 设置任务参数
        /// </summary>
        public virtual void SetTaskParam(string paramStr)
        {
        }

        /// <summary>
        /// 任务信息创建后调用
        /// </summary>
        public virtual void OnInitTaskInfo(TaskInfo info, JObject json)
        {
        }

        /// <summary>
        /// 是否显示任务：已领奖的不显示
        /// </summary>
        public virtual bool IsShow(TaskInfo taskInfo)
        {
            return taskInfo.State != TaskState.Rewarded;
        }

        protected virtual void OnEvent(EventEnum eventType, params object[] args)
        {
            Check();
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        /// <summary>
        /// 检测进度，完成状态变化时通知
        /// </summary>
        public void Check()
        {
            // Completed starts false, so a checker below its goal raises nothing; OnTaskFail fires
            // only after a completed checker drops back under the goal.
            bool completed = TaskProgress >= TaskGoal;
            if (completed == Completed)
                return;
            Completed = completed;
            if (completed)
            {
                if (OnTaskComplete != null)
                    OnTaskComplete();
            }
            else if (OnTaskFail != null)
            {
                OnTaskFail();
            }
        }

        protected T GetStat<T>(string key)
        {
            // A missing stat store or key gives default(T), e.g. 0 for int.
            object value = TaskStat != null ? TaskStat.GetStat(key) : null;
            if (value == null)
                return default(T);
            // Stored values are converted, so a long counter can be read as an int.
            return (T)Convert.ChangeType(value, typeof(T));
        }

        protected void SetStat(string key, object value)
        {
            // Writes straight through to TaskStat, which must be set.
            TaskStat.SetStat(key, value);
        }

        private void OnListenEvent(EventEnum eventType, object[] args)
        {
            // One fixed private method serves both AddListener and RemoveListener, so the removal
            // matches the registration; subclasses override OnEvent instead.
            OnEvent(eventType, args);
        }
    }
}
