/*
 * Keeps the client's copy of the carnival event: loads it from an encrypted local cache in
 * InitInfo, refreshes it from the server with GetCarnival, and clears it in ResetInfo. A
 * GetCarnival reply carries the activity definition in Msg[0], task state in Msg[1] and an active
 * flag in Msg[2]. When the flag is set, a non-empty definition is re-cached and rebuilt, stats and
 * rewarded tasks are applied, every task is rechecked and the notify marks are linked under
 * NotifyMark. When it is clear, the activity is dropped and the cache deleted. StatValue is read
 * once and kept until ResetInfo.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;
using XPlugin.Security;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    public class ModCarnival : ClientModule
    {
        public NotifyMark NotifyMark = new NotifyMark();
        public NotifyMark MainRewardMark = new NotifyMark();
        string targetFile = "Carnival/CarnivalActivity";
        public CarnivalActivity Activity;
        public bool Inited = false;
        /// <summary>
        /// Keyed by the integer names under "Stat"; each inner dictionary maps stat names to values
        /// held as encoded clong.
        /// </summary>
        public Dictionary<int, Dictionary<string, clong>> StatValue = new Dictionary<int, Dictionary<string, clong>>();
        public bool CanShow
        {
            get
            {
                // False with no activity or while the "Carnival" function is locked; otherwise the
                // activity decides.
                if(Activity == null|| !this.GetFunc().Unlocked)
                {
                    return false;
                }
                return Activity.IsShow;
            }
        }

        public SystemFunc GetFunc()
        {
            return Client.FuncMgr.GetFunc("Carnival");
        }

        public void GetCarnival(Action<bool> onDone = null)
        {
            JArray p = new JArray();

            // With no activity the request carries an empty array. With one it sends ID and
            // Version, plus true while Inited is false, which is the case for an activity loaded
            // only from the cache.
            if (Activity != null)
            {
                p.Add(Activity.ID);
                p.Add(Activity.Version);
                if (!Inited)
                {
                    p.Add(!Inited);
                }
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Carnival",
                A = "GetCarnival",
                P = new JArray() { p },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                       // A false flag means no carnival is running, so the local copy and cache
                       // are discarded.
                       if(pack.Msg[2].AsBool() )
                        {
                            JObject noticeList = pack.Msg[0].AsObject();
                            // An empty definition keeps the current Activity, such as one loaded
                            // from the cache, and only the task state is applied to it.
                            UpdateActivityList(noticeList);
                            JObject taskJson = pack.Msg[1].AsObject();
                            UpdateActivityTask(taskJson);

                            // Runs after the task update so the checks see the Rewarded states
                            // just set.
                            foreach(var day in Activity.DayActivites)
                            {
                                foreach (var activity in day.ActivityInfos)
                                {
                                    foreach (var task in activity.TaskList.Values)
                                    {
                                        task.TaskChecker.Check();
                                        task.CheckState();
                                    }
                                }
                            }


                            SetNotifyMark();
                        }
                        else
                        {
                            Activity = null;
                            DeleteLocalCacheFile();
                        }

                 
                        // Sent on every successful reply, whether the carnival was kept or
                        // dropped.
                        Client.EventMgr.SendEvent(EventEnum.System_CarnivalInited);
                    }
                }
            }, false);
        }
        public override void InitInfo(JObject infoJson)
        {
            base.InitInfo(infoJson);

            // Without a cache file Activity is left unchanged.
            if (!CacheFile.IsFileExist(targetFile))// 检查本地缓存文件
            {
                return;
            }

            string source;
            if (CacheFile.Read(targetFile, out source))
            {
                try
                {
                    // A failure in decryption, parsing or construction deletes the cache so the
                    // broken file is not read again, and Activity is not assigned.
                    string encryptInfoData = DESUtil.DefaultDecrypt(source);
                    JObject temp = JObject.Parse(encryptInfoData);
                    Activity = new CarnivalActivity(temp);
                }
                catch (Exception e)
                {
                    DeleteLocalCacheFile();
                    UnityEngine.Debug.LogException(e);
                }
            }
        }
        public override void ResetInfo()
        {
            base.ResetInfo();
            Activity = null;
            StatValue.Clear();
            Inited = false;
        }
        /// <summary>
        /// Finds the day by Day and the activity by ID with linear scans, then indexes TaskList by
        /// taskindex; logs and returns null when the day or activity is not found.
        /// </summary>
        private TaskInfo GetTaskInfo(int day,int index, int taskindex)
        {
            foreach (var dayact in Activity.DayActivites)
            {
                if(dayact.Day == day)
                {
                    foreach(var act in dayact.ActivityInfos)
                    {
                        if (index == act.ID)
                        {
                            return act.TaskList[taskindex];
                        }
                    }

                }
            }
            UnityEngine.Debug.LogError("No such task that  day=" + day + "index = "+ index + "taskindex =" + taskindex);
            return null;  
        }
        private void DeleteLocalCacheFile()
        {
            if (CacheFile.IsFileExist(targetFile))// 检查本地缓存文件
            {
                CacheFile.DeleteFile(targetFile);
            }
        }
        private void SetNotifyMark()
        {
            if (Activity != null)
            {
                this.Activity.NotifyMark.SetParentNotify(NotifyMark);
                MainRewardMark.SetParentNotify(NotifyMark);
                // Reflects CanGetReward only at the time of this call.
                MainRewardMark.ChangeNotify(Activity.CanGetReward);
            }
        }

        private void UpdateActivityList(JObject noticeList)
        {
            if (noticeList.Count == 0)
            {
                return;
            }
            // The old cache is removed first; if saving or construction throws, it is deleted
            // again so no half-written data stays.
            DeleteLocalCacheFile();
            try
            {
                string encryptInfoData = DESUtil.DefaultEncrypt(noticeList.ToString());
                CacheFile.Save(targetFile, encryptInfoData);// 缓存信息
                Activity = new CarnivalActivity(noticeList);
            }
            catch (Exception e)
            {
                DeleteLocalCacheFile();
                UnityEngine.Debug.LogException(e);
                UnityEngine.Debug.LogError("活动数据解析错误");
            }
        }

        private void UpdateActivityTask(JObject json)
        {
            // Stats are parsed only while the map is empty; later replies do not change them until
            // ResetInfo clears it.
            if(StatValue.Count <= 0)
            {
                JObject task = json["Stat"].OptObject();
                if (task != null)
                {
                    foreach (var info in task)
                    {
                        // Each name must be an integer string, or int.Parse throws.
                        int index = int.Parse(info.Name);
                        JObject valueInfo = info.OptObject();
                        Dictionary<string, clong> dic = new Dictionary<string, clong>();
                        foreach (var item in valueInfo)
                        {
                            dic.Add(item.Name, clong.Encode(item.AsLong()));
                        }

                        StatValue.Add(index, dic);
                    }
                }
            }
            // Recounted from zero on each call.
            Activity.TaskProgress = 0;
            JObject reJson = json["Reward"].OptObject();
            if (reJson.Count >0)
            {
                foreach (var item in reJson)
                {
                    if (item.GetBool()==true)
                    {
                       // Keys have the form day|activity ID|task index. Example: "2|5|0" gives day
                       // 2, activity 5, task 0. "Main" splits into one part and is skipped here.
                       var str =  item.Name.Split('|');
                        if(str.Length == 3)
                        {
                            TaskInfo task = GetTaskInfo( int.Parse(str[0]), int.Parse(str[1]), int.Parse(str[2]));
                            task.SetState(TaskState.Rewarded);
                            Activity.TaskProgress++;
                        }

                    }
                }
                // Only updated when the "Reward" object has entries.
                Activity.HasGetReward = reJson["Main"].OptBool(false);
            }
           
         

            Inited = true;
        }
    }

}
