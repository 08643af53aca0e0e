/*
 * Builds one activity from its JSON definition and answers the UI about visibility, state and time
 * text. It keeps the activity's show and run windows, stats and tasks. The constructor parses
 * fields, runs the activity's Lua, creates one task object per supported TaskMode and hooks the
 * notify marks into the Activity manager's tree. UpdateState then applies the server's one-time
 * stats and reward flags and sets InfoInited, which Update needs before it reacts to the start or
 * end of the run window. Read, reached directly or from IsGetAllRewards, marks the activity read
 * and saves the index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.XLua;
using XPlugin.Data.Json;
using XPlugin.UI;
using XPlugin.Security;
using XLua;
namespace GameClient
{
    public class ActivityInfo
    {
        /// <summary>
        /// Mark for this activity's own alerts; the constructor parents it under one of the
        /// manager's marks, and ActivityTaskInfo.Enable hangs each task's mark below it.
        /// </summary>
        public NotifyMark NotifyMark = new NotifyMark();
        /// <summary>
        /// Child of NotifyMark that CheckNotify lights while IsRead is false.
        /// </summary>
        public NotifyMark ReadNotifyMark = new NotifyMark();
        
        public int ID;                                          // 活动ID
        public int Index;                                       // 活动顺序ID
        public ActivityType Type;                               // 类型
        public int Version;                                     // 版本号
        public long ShowTimeBegin;                              // 展示开始时间时间
        /// <summary>
        /// Zero means no end: IsShow ignores it, IsForever is true, and only such activities can
        /// count as having all rewards taken.
        /// </summary>
        public long ShowTimeEnd;                                // 展示截止时间
        public string Title;                                    // 标题
        /// <summary>
        /// Text after the '|' in the JSON Title, set only when there is exactly one '|'.
        /// </summary>
        public string TitleTip;                                 // 标题上角标
        public SpriteData Icon;                                 // 图标
        public long StartTime;                                  // 活动开始时间
        /// <summary>
        /// Zero means the activity never ends: GetState stays Started after StartTime and the time
        /// texts show only the start.
        /// </summary>
        public long EndTime;                                    // 活动截止时间
        public string Detail;                                   // 描述
        public string GotoBtnText;                              // 跳转按钮文本
        public string GotoViewName;                             // 跳转界面名
        public string GotoViewArgs;                             // 跳转界面传参
        public string Lua;
        /// <summary>
        /// Keyed by task Data.ID; it is created after ExecLua runs, so it is still null while the
        /// activity's Lua executes.
        /// </summary>
        public Dictionary<int, TaskInfo> TaskList;              // 任务列表
        public bool IsRead;                                     // 是否已读(跳转公告方式)
        
        public DownloadTexture NoticePic;                          // 公告图片
        public DownloadTexture DetailPic;                          // 活动图片
        public DownloadTexture LoadingPic;                          // loading图片
        /// <summary>
        /// 运行时设置的lua脚本
        /// </summary>
        public LuaTable LuaScript;
        
        /// <summary>
        /// ActivityTaskStat reads and writes this dictionary as its stat root.
        /// </summary>
        public Dictionary<string, AntiCheatValue.clong> StatValue = new Dictionary<string, AntiCheatValue.clong>();  // 活动统计值
        public Dictionary<string, AntiCheatValue.clong> DailyStatValue = new Dictionary<string, AntiCheatValue.clong>();  // 每日活动统计值

        /// <summary>
        /// Set at the end of UpdateState; until then Update does nothing, and once set, later
        /// UpdateState calls return at once.
        /// </summary>
        public bool InfoInited = false;                                 // 是否已经更新过状态

        /// <summary>
        /// Remembers whether Update last saw the run window open, so CheckAllTask runs once per
        /// transition rather than on every tick.
        /// </summary>
        protected bool TaskEnabled = false;                             // 任务统计是否开启
        bool _IsShow = true;                               // 在客户端里面是否显示
        
        /// <summary>
        /// carnivalActivityID and day are passed only to CarnivalTaskInfo tasks.
        /// </summary>
        public ActivityInfo(JObject json, int carnivalActivityID = 1, int day = 1)
        {
            ID = json["ID"].AsInt();
            Index = json["Index"].OptInt(0);
            Type = json["Type"].OptEnum<ActivityType>(ActivityType.Normal);
            Version = json["Version"].AsInt();
            ShowTimeBegin = json["ShowTimeBegin"].AsLong();
            ShowTimeEnd = json["ShowTimeEnd"].AsLong();
            Title = json["Title"].AsString();
            // Example: "Sale|Hot" gives Title "Sale" and TitleTip "Hot"; "A|B|C" splits into three
            // parts, so Title is "A" and TitleTip stays null.
            var titleSplit = json["Title"].AsString().Split('|');
            Title = titleSplit[0];
            if(json["Title"].AsString().Split('|').Length == 2)
                TitleTip = json["Title"].AsString().Split('|')[1];
            // Client.Icon is indexed with IconID, or with 0 when the key is absent.
            Icon = Client.Icon[json["IconID"].OptInt(0)];
            StartTime = json["StartTime"].AsLong();
            EndTime = json["EndTime"].AsLong();
            Detail = json["Detail"].OptString();
            GotoBtnText = json["GotoBtnText"].GetString();
            GotoViewName = json["GotoViewName"].GetString();
            GotoViewArgs = json["GotoViewArgs"].GetString();
            Lua = json["Lua"].GetString();
            IsRead = json["IsRead"].OptBool(false);
            
            // All three pictures cache under the Activity folder of CacheFile.RootDir; whether
            // NoticePic has a URL later decides which parent mark is used.
            NoticePic = new DownloadTexture(CacheFile.RootDir + "Activity/", json["PicURL"].GetString());
            DetailPic = new DownloadTexture(CacheFile.RootDir + "Activity/", json["Url"].GetString());
            LoadingPic = new DownloadTexture(CacheFile.RootDir + "Activity/", json["LoadingPicURL"].GetString());

            // For url jumps with args such as "sc:|template", the part after the first '|' becomes
            // a format string: {0} is the Base64 of the UTF-8 player ID, {1} the current server
            // UUID, and {2} this activity ID. Other prefixes, or args without a '|', stay
            // unchanged, and pieces after a second '|' are dropped.
            if (GotoViewName == "url")
            {
                string[] s = GotoViewArgs.Split('|');

                if (s.Length > 1)
                {
                    if (s[0] == "sc:" || s[0] == "bd:")
                    {
                        GotoViewArgs = string.Format(s[1], Convert.ToBase64String(System.Text.UTF8Encoding.UTF8.GetBytes(Client.Me.PlayerID)), Client.Network.NowServer.UUID, ID);
                    }                                                
                }
            }
            
            // Runs before TaskList is created, so the script sees this object without tasks.
            ExecLua();

            TaskList = new Dictionary<int, TaskInfo>();

            JObject taskData = json["Task"].GetObject();
            
            if (taskData != null)
            {
                foreach (JToken taskToken in taskData)
                {
                    JObject taskInfo = taskToken.AsObject();
                    // A task without a numeric TaskMode defaults to ActivityTask; the default is
                    // written into the JSON so TaskData and OnInitTaskInfo both see it.
                    if (!taskInfo["TaskMode"].IsNumber)
                        taskInfo["TaskMode"] = (int)TaskMode.ActivityTask;

                    TaskData data = new TaskData(taskInfo);
                    TaskInfo task = null;
                    switch (data.TaskMode)
                    {
                        case TaskMode.ActivityTask:
                            {
                                task = new ActivityTaskInfo(this, data);
                                // Dictionary.Add throws on a repeated task ID, which aborts
                                // construction.
                                TaskList.Add(data.ID, task);
                            }
                            break;

                        case TaskMode.ActivityDailyTask:
                            {
                                task = new ActivityDailyTaskInfo(this, data);
                                TaskList.Add(data.ID, task);
                            }
                            break;
                        case TaskMode.CarnivalTask:
                            {
                                task = new CarnivalTaskInfo(this, data, carnivalActivityID, day, ID, data.ID);
                                TaskList.Add(data.ID, task);
                            }
                            break;
                        
                        default:
                            {
                                Debug.LogError("Not Support TaskMode:" + (int)data.TaskMode);
                                // continue skips OnInitTaskInfo, because task is still null for an
                                // unsupported mode.
                                continue;
                            }
                    }

                    // The checker gets the raw task JSON, including any defaulted TaskMode.
                    task.TaskChecker.OnInitTaskInfo(task, taskInfo);
                }
            }

            if(_IsShow)
            {
                // A notice picture takes precedence over Type; types other than Normal and
                // SpecialSell that have no picture get no parent mark.
                if(!string.IsNullOrEmpty(NoticePic.URL))
                {
                    NotifyMark.SetParentNotify(Client.Activity.NoticeNotifyMark);
                }
                else if(Type == ActivityType.Normal)
                {
                    NotifyMark.SetParentNotify(Client.Activity.NormalNotifyMark);
                }
                else if(Type == ActivityType.SpecialSell)
                {
                    NotifyMark.SetParentNotify(Client.Activity.SpecialNotifyMark);
                }

                ReadNotifyMark.SetParentNotify(NotifyMark);
            }
        }
        
        /// <summary>
        /// 是否展示
        /// </summary>
        public bool IsShow
        {
            get
            {
                long now = Client.System.NowTimeStamp;

                // Visible from ShowTimeBegin up to but not including ShowTimeEnd, or with no end
                // when ShowTimeEnd is 0, until all rewards are taken; reading IsGetAllRewards here
                // can call Read.
                return now >= ShowTimeBegin 
                    && (now < ShowTimeEnd || ShowTimeEnd == 0) 
                    && !IsGetAllRewards
                    && _IsShow;
            }
        }

        public bool IsBegin
        {
            get
            {
                return GetState() == ActivityState.Started;
            }
        }

        public bool IsForever
        {
            get { return ShowTimeEnd == 0; }
        }

        /// <summary>
        /// 是否领取了所有奖励
        /// </summary>
        public bool IsGetAllRewards
        {
            get
            {
                bool all = true;

                // True only when ShowTimeEnd is 0 and there is at least one task, with every task
                // Rewarded or Failed; in that case the getter also marks the activity read, which
                // saves the index.
                if (ShowTimeEnd != 0 || TaskList == null || TaskList.Count <= 0)
                    all = false;
                else
                {
                    foreach (TaskInfo task in TaskList.Values)
                    {
                        if (task.State != TaskState.Rewarded && task.State != TaskState.Fail)
                            all = false;
                    }
                }

                if (all && !IsRead)
                    Read();                

                return all;
            }
        }
        /// <summary>
        /// 获取请求
        /// </summary>
        public ActivityState GetState()
        {
            long now = Client.System.NowTimeStamp;

            // Before until StartTime, then Started until EndTime (exclusive), or forever when
            // EndTime is 0, then Ended.
            if (now < StartTime)
                return ActivityState.Before;

            if (EndTime == 0 || now < EndTime)
                return ActivityState.Started;
            
            return ActivityState.Ended;
        }

        /// <summary>
        /// 得到完整时间描述
        /// </summary>
        public string GetTimeDesc(ActivityTimeType type = ActivityTimeType.Normal)
        {
            // Short uses month, day and hour with Chinese units, while Normal uses year-month-day
            // hour:minute; EndTime 0 gives only the start followed by 开始.
            if (type == ActivityTimeType.Short)
            {
                if (EndTime == 0)
                {
                    return DateTimeExt.ToDateTime(StartTime).ToString("M月d日HH时") + "开始";
                }
                else
                {
                    string startStr = DateTimeExt.ToDateTime(StartTime).ToString("M月d日HH时");
                    string endStr = DateTimeExt.ToDateTime(EndTime).ToString("M月d日HH时");
                    return startStr + "至" + endStr;
                }
            }
            else
            {
                if (EndTime == 0)
                {
                    return DateTimeExt.ToDateTime(StartTime).ToString("yyyy-M-d HH:mm") + " 开始";
                }
                else
                {
                    string startStr = DateTimeExt.ToDateTime(StartTime).ToString("yyyy-M-d HH:mm");
                    string endStr = DateTimeExt.ToDateTime(EndTime).ToString("yyyy-M-d HH:mm");
                    return startStr + " 至 " + endStr;
                }
            }
               
        }

        /// <summary>
        /// 得到剩余时间描述
        /// </summary>
        public string GetStateDesc()
        {
            long now = Client.System.NowTimeStamp;
            TimeSpan span;
            string verb;

            // Counts down to StartTime before the start, otherwise to EndTime, and reports only
            // the largest nonzero unit. Example: 90000 seconds before the start is 1 day 1 hour,
            // giving 1天后开始, while 45 seconds gives 即将开始.
            if (now < StartTime)
            {
                span = TimeSpan.FromSeconds(StartTime - now);
                verb = "开始";
            }
            else
            {
                if (EndTime == 0)
                    return "长期有效";
                else if (now < EndTime)
                {
                    span = TimeSpan.FromSeconds(EndTime - now);
                    verb = "结束";
                }
                else
                    return "已结束";
            }

            if (span.Days > 0)
                return span.Days + "天后" + verb;
            else if (span.Hours > 0)
                return span.Hours + "小时后" + verb;
            else if (span.Minutes > 0)
                return span.Minutes + "分钟后" + verb;
            else
                return "即将" + verb;
        }

        /// <summary>
        /// 得到有序的任务列表
        /// </summary>
        public List<TaskInfo> GetTaskList()
        {
            List<TaskInfo> result = new List<TaskInfo>(TaskList.Values);
            // The comparer subtracts IDs, so task 5 against task 2 yields 3 and sorts after it,
            // giving ascending order.
            result.Sort((lhs, rhs) => lhs.Data.ID - rhs.Data.ID);

            // 任务列表获取时，更新一波进度

            foreach (var value in result)
            {
                value.CheckState();
            }
            
            return result;
        }

        /// <summary>
        /// 每秒检测一次活动状态，开始后检测所有任务，结束后取消定时器
        /// </summary>
        public void Update()
        {
            // Nothing happens until UpdateState has applied the server state.
            if (!InfoInited)
                return;

            ActivityState state = GetState();
            if (state == ActivityState.Started)
            {
                // On entering the window, one pass of CheckAllTask lets each ActivityTaskInfo
                // enable itself.
                if (!TaskEnabled)
                {
                    CheckAllTask();
                    TaskEnabled = true;
                }
            }
            else
            {
                // After leaving the window, one more pass lets the tasks disable themselves.
                if (TaskEnabled)
                {
                    CheckAllTask();
                    TaskEnabled = false;
                }

                if (state == ActivityState.Ended)
                {
                    // After the end, this method removes itself from Client.Timer.
                    Client.Timer.RemoveTimer(1, Update);
                }
            }
        }

        /// <summary>
        /// 根据任务ID得到任务信息
        /// </summary>
        public TaskInfo GetTaskInfo(int taskID)
        {
            TaskInfo info;
            // Returns null for an unknown ID.
            TaskList.TryGetValue(taskID, out info);
            return info;
        }

        /// <summary>
        /// 已读
        /// </summary>
        public void Read()
        {
            // Only the first call changes the read mark and saves the activity index.
            if (!IsRead)
            {
                IsRead = true;
                
                CheckNotify();
                
                Client.Activity.SaveIndex();
            }
        }

        /// <summary>
        /// 检测所有任务完成状态
        /// </summary>
        public void CheckAllTask()
        {
            foreach (TaskInfo task in TaskList.Values)
            {
                task.CheckState();
            }
        }

        /// <summary>
        /// 禁用所有任务
        /// </summary>
        public void DisableAllTask()
        {
            foreach (TaskInfo task in TaskList.Values)
            {
                task.Disable();
            }
        }

        /// <summary>
        /// 根据服务器包更新活动数据
        /// </summary>
        public void UpdateState(JObject json)
        {
            if (InfoInited) // 奖励服务器只下发一次，后续最新状态以客户端缓存为准
                return;

            if (json != null)
            {
                // Server stats overwrite any local values with the same name.
                var stats = json["Stat"].OptObject();
                if (stats != null)
                {
                    foreach (JToken stat in stats)
                        StatValue[stat.Name] = AntiCheatValue.clong.Encode(stat.AsLong());
                }
            }
            
            // Daily stats live in Client.System.DailyValue under Activity, then the activity ID,
            // then Stat; missing levels are created and attached so later daily writes have a
            // place.
            var daily = Client.System.DailyValue["Activity"].GetObject();
            if(daily == null)
            {
                daily = new JObject();
                Client.System.DailyValue["Activity"] = daily;
            }
            var jInfo = daily[ID.ToString()].GetObject();
            if(jInfo == null)
            {
                jInfo = new JObject();
                daily[ID.ToString()] = jInfo;
            }
            var jDailyStat = jInfo["Stat"].GetObject();
            if(jDailyStat == null)
            {
                jDailyStat = new JObject();
                jInfo["Stat"] = jDailyStat;
            }
            
            foreach (JToken stat in jDailyStat)
                DailyStatValue.Add(stat.Name, AntiCheatValue.clong.Encode(stat.AsLong()));
            
            foreach (var taskInfoItem in TaskList.Values)
            {
                // Each task is reset to disabled, then enabled only while the run window is open.
                taskInfoItem.Disable();

                if (IsBegin)
                    taskInfoItem.Enable();

                // A daily task's state comes from its own IsRewarded, not from the server Reward
                // map.
                if(taskInfoItem.Data.TaskMode == TaskMode.ActivityDailyTask)
                {
                    var taskInfo = taskInfoItem as ActivityDailyTaskInfo;

                    if (taskInfo.IsRewarded)
                        taskInfo.SetState(TaskState.Rewarded);
                    else
                        taskInfo.SetState(TaskState.Locked);
                }
            }

            if (json != null)
            {
                // Reward maps task ID strings to booleans: true sets Rewarded and false sets
                // Locked. Only ActivityTask entries are applied, other or unknown IDs are logged,
                // and a non-numeric name makes int.Parse throw.
                var result = json["Reward"].OptObject();
                foreach (JToken o in result)
                {
                    int taskID = int.Parse(o.Name);
                    TaskInfo taskInfo = GetTaskInfo(taskID);
                    if (taskInfo != null && taskInfo.Data.TaskMode == TaskMode.ActivityTask)
                    {
                        if (o.AsBool())
                            taskInfo.SetState(TaskState.Rewarded);
                        else
                            taskInfo.SetState(TaskState.Locked);
                    }
                    else
                        Debug.LogError("UpdateActivityTask task id=" + taskID + " not exists!");
                }
            }

            // Recomputes every task before InfoInited lets Update run.
            CheckAllTask();
            InfoInited = true;
        }
        
        
        public JObject ToJson()
        {
            // Writes the definition under the key names the constructor reads, rejoining Title and
            // TitleTip with '|' and storing tasks by ID.
            JObject json = new JObject();

            json["ID"] = ID;
            json["Index"] = Index;
            json["Type"] = (int)Type;
            json["Version"] = Version;
            json["ShowTimeBegin"] = ShowTimeBegin;
            json["ShowTimeEnd"] = ShowTimeEnd;
            json["Title"] = Title;
            if(!string.IsNullOrEmpty(TitleTip))
                json["Title"] = Title + "|" + TitleTip;
            else
                json["Title"] = Title;
            json["IconID"] = Icon.ID;
            json["StartTime"] = StartTime;
            json["EndTime"] = EndTime;
            json["Detail"] = Detail;
            json["GotoBtnText"] = GotoBtnText;
            json["GotoViewName"] = GotoViewName;
            json["GotoViewArgs"] = GotoViewArgs;
            json["Lua"] = Lua;
            json["PicURL"] = NoticePic.URL;
            json["Url"] = DetailPic.URL;
            json["LoadingPicURL"] = LoadingPic.URL;
            JObject objTask = new JObject();
            json["Task"] = objTask;
            foreach (TaskInfo taskInfo in TaskList.Values)
            {
                objTask[taskInfo.Data.ID.ToString()] = taskInfo.Data.ToJson();
            }

            return json;
        }

        /// <summary>
        /// 执行活动脚本
        /// </summary>
        protected void ExecLua()
        {
            // The activity is exposed as the Lua global CurrentActivityInfo only while its script
            // runs, then cleared. The chunk is named "Activity:" plus the ID, and a non-table
            // return leaves LuaScript null.
            if (!string.IsNullOrEmpty(Lua))
            {
                // 预设当前活动信息对象
                LuaApp.Ins.GetState()["CurrentActivityInfo"] = this;

                object result = LuaApp.Ins.DoString(Lua, "Activity:" + ID);

                LuaScript = result as LuaTable;

                LuaApp.Ins.GetState()["CurrentActivityInfo"] = null;
            }
        }

        public LuaComponent GetLuaComponent()
        {
            if (LuaScript != null)
            {
                // Returns the script table's Com field if it is a LuaComponent, otherwise null.
                return LuaScript["Com"] as LuaComponent;
            }
            return null;
        }

        public void CheckNotify()
        {
            ReadNotifyMark.ChangeNotify(!IsRead);
        }
    }
}
