/*
 * Holds the client's activities keyed by ID, loads them from the local cache at startup and keeps
 * them in step with the server. Cached data lives under "Activity": "Activity/Index" is a plain
 * JSON array of {ID, IsRead}, and each "Activity/<id>" file holds DES-encrypted activity JSON.
 * `QueryActivity` sends the known IDs and versions, then applies the returned activity list
 * through `AddActivity`/`RemoveActivity` and after that the task states. Every added activity gets
 * a one-second update timer, which `RemoveActivity` unregisters. The two purchase-reward methods
 * verify orders first and then push the server's counts into each task's stat table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using XPlugin;
using XPlugin.Data;
using XPlugin.Data.Json;
using XPlugin.Security;
using XPlugin.XLua;

namespace GameClient
{
    public class ModActivity : ClientModule
    {
        public SystemFunc GetFunc(ActivityType type)
        {
            // The function key is built from the enum name, so `ActivityType.Normal` looks up
            // "Activity.Normal".
            return Client.FuncMgr.GetFunc("Activity." + type);
        }

        public NotifyMark NormalNotifyMark = new NotifyMark();

        public NotifyMark SpecialNotifyMark = new NotifyMark();

        public NotifyMark NoticeNotifyMark = new NotifyMark();

        protected Dictionary<int, ActivityInfo> activityDict = new Dictionary<int, ActivityInfo>();
        /// <summary>
        /// Returns null for an unknown ID instead of throwing; `AddActivity`, `RemoveActivity` and
        /// the reward handlers depend on that.
        /// </summary>
        public ActivityInfo this[int activityID]
        {
            get
            {
                ActivityInfo activity;
                activityDict.TryGetValue(activityID, out activity);
                return activity;
            }
        }

        protected bool needShow = false;
        public bool NeedShow
        {
            get
            {
                return needShow;
            }
            set
            {
                needShow = value;
            }
        }

        /// <summary>
        /// Each activity is sent as [ID, Version], with a third element `true` when its info is not
        /// yet initialized, for example [12, 3, true]. In the reply, Msg[0] holds activities keyed
        /// by ID and Msg[1] holds task states keyed by ID. The list is applied first so that newly
        /// added activities also get their task states.
        /// </summary>
        public void QueryActivity(Action<bool> onDone = null)
        {
            JArray jArray = new JArray();
            foreach (var item in activityDict.Values)
            {
                JArray info = new JArray();
                info.Add(item.ID);
                info.Add(item.Version);
                if (!item.InfoInited)
                {
                    info.Add(true);
                }

                jArray.Add(info);
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Activity",
                A = "QueryActivity",
                P = new JArray() { jArray },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        var noticeList = pack.Msg[0].AsObject();
                        UpdateActivityList(noticeList);
                        var taskList = pack.Msg[1].AsObject();
                        UpdateActivityTask(taskList);
                        Client.EventMgr.SendEvent(EventEnum.System_ActivityInited);
                    }
                }
            });
        }

        /// <summary>
        /// In the reply, Msg[0] maps activity ID to task ID to [count, rewarded], and Msg[1] is
        /// handed to the bag. `addCount` is the server count minus the task's progress, read before
        /// the stat is written. For example, count 3 with progress 1 gives 2, so every reward item
        /// amount is doubled and the paid event reports 2. Unknown activities or tasks are skipped.
        /// </summary>
        public void GetGiftPackageReward(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            Client.IAP.VerifyOrder();

            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Activity",
                A = "GetGiftPackageReward",
                CallBack = (pack) =>
                {
                    // Stays null when the request fails or the reply is empty, so callers must
                    // handle a null list.
                    List<RewardItemInfo> rewardList = null;
                    if (pack.Success)
                    {
                        var rewardInfo = pack.Msg[0].AsObject();
                        if (rewardInfo.Count > 0)
                        {
                            rewardList = new List<RewardItemInfo>();
                            foreach (var infoPair in rewardInfo)
                            {
                                int activityID = int.Parse(infoPair.Name);
                                var activityInfo = this[activityID];

                                if (activityInfo == null)
                                    continue;

                                foreach (var statPair in infoPair.GetObject())
                                {
                                    int taskID = int.Parse(statPair.Name);
                                    var taskInfo = activityInfo.GetTaskInfo(taskID);

                                    if (taskInfo == null)
                                        continue;

                                    //Update stat
                                    int addCount = statPair[0].AsInt() - taskInfo.Progress;
                                    // Stored under the key "<taskID>_GiftPackage" in the checker's
                                    // stat table.
                                    taskInfo.TaskChecker.TaskStat.Root[taskID + "_GiftPackage"] = (AntiCheatValue.clong)statPair[0].AsInt();
                                    //Set state
                                    if (statPair[1].AsBool())
                                    {
                                        taskInfo.SetState(TaskState.Rewarded);
                                    }

                                    if (addCount > 0)
                                    {
                                        //Add reward item
                                        foreach (var item in taskInfo.Data.RewardList)
                                        {
                                            rewardList.Add(new RewardItemInfo(item.Data.ID, (int)item.Amount * addCount));
                                        }

                                        //Update activity state
                                        if ((taskInfo.TaskChecker as GiftPackageChecker) != null)
                                        {
                                            var giftPackageChecker = taskInfo.TaskChecker as GiftPackageChecker;
                                            Client.EventMgr.SendEvent(EventEnum.System_ActivityPaied, giftPackageChecker.OrderData.ID, addCount);
                                        }
                                    }
                                }
                            }

                            //Update item
                            Client.Bag.ApplyItemAmount(pack.Msg[1].AsArray(), rewardList);
                        }
                    }

                    if(onDone != null)
                        onDone(pack.Success, rewardList);
                }
            });
        }

        /// <summary>
        /// Msg[0] is an array of [activityID, taskID, rewarded]. Each entry raises the
        /// "&lt;taskID&gt;_GrowthFund" stat to the task's progress plus one and reports one
        /// payment. `hasAnyReward` only tells whether the array was non-empty, so it is true even
        /// when every entry was skipped.
        /// </summary>
        public void GetGrowthFundReward(Action<bool, bool> onDone = null)
        {
            Client.IAP.VerifyOrder();

            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Activity",
                A = "GetGrowthFundReward",
                CallBack = (pack) =>
                {
                    bool hasAnyReward = false;
                    if (pack.Success)
                    {
                        var rewardInfo = pack.Msg[0].AsArray();
                        if (rewardInfo.Count > 0)
                        {
                            hasAnyReward = true;
                            foreach (var infoPair in rewardInfo)
                            {
                                int activityID = infoPair[0].AsInt();
                                var activityInfo = this[activityID];

                                if (activityInfo == null)
                                    continue;

                                int taskID = infoPair[1].AsInt();
                                var taskInfo = activityInfo.GetTaskInfo(taskID);

                                if (taskInfo == null)
                                    continue;

                                //Update stat
                                taskInfo.TaskChecker.TaskStat.Root[taskID + "_GrowthFund"] = (AntiCheatValue.clong)(taskInfo.Progress + 1);
                                //Set state
                                if (infoPair[2].AsBool())
                                {
                                    taskInfo.SetState(TaskState.Rewarded);
                                }

                                //Update activity state
                                if ((taskInfo.TaskChecker as GrowthFundChecker) != null)
                                {
                                    var growthFundChecker = taskInfo.TaskChecker as GrowthFundChecker;
                                    Client.EventMgr.SendEvent(EventEnum.System_ActivityPaied, growthFundChecker.OrderData.ID, 1);
                                }
                            }
                        }
                    }

                    if(onDone != null)
                        onDone(pack.Success, hasAnyReward);
                }
            });
        }

        public List<ActivityInfo> GetActivityList(ActivityType type = ActivityType.Normal)
        {
            // The Notice type selects activities by a non-empty notice picture URL, whatever their
            // `Type`. Other types must match `Type`. Both cases require `IsShow`.
            List<ActivityInfo> activityList = new List<ActivityInfo>();

            foreach (var item in activityDict.Values)
            {
                if (type == ActivityType.Notice)
                {
                    if (!string.IsNullOrEmpty(item.NoticePic.URL) && item.IsShow)
                    {
                        activityList.Add(item);
                    }
                }
                else if (item.Type == type
                    && item.IsShow)
                {
                    activityList.Add(item);
                }
            }
            // The sort puts the lower `Index` first, then the later `StartTime` first, then the
            // higher `ID` first. For example, with equal Index, start times 200 and 100 order as
            // 200, 100.
            activityList.Sort(delegate (ActivityInfo lhs, ActivityInfo rhs)
            {
                return 
                lhs == rhs ? 0 : 
                lhs.Index != rhs.Index ? lhs.Index < rhs.Index ? -1 : 1 :
                lhs.StartTime != rhs.StartTime ? lhs.StartTime < rhs.StartTime ? 1 : -1 : 
                lhs.ID < rhs.ID ? 1 : -1;
            });
            return activityList;
        }

        // 返回当前活动列表中制定活动的序列号
        public int GetSortedActivityIndex(int actID)
        {
            // Uses the default Normal list. An ID that is not in the dictionary throws
            // `KeyNotFoundException`, and an activity that is not in the visible Normal list gives
            // -1.
            return GetActivityList().IndexOf(activityDict[actID]);
        }

        /// <summary>
        /// Returns the first match in dictionary enumeration order, or null when no activity has
        /// that type.
        /// </summary>
        public ActivityInfo GetActivityByType(ActivityType type)
        {
            foreach (var item in activityDict.Values)
            {
                if (item.Type == type)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// The `json` argument is not used. Activities are rebuilt from the cache, and each one
        /// takes `IsRead` from its index entry. When one activity file is missing, nothing is done
        /// for that entry. When an activity file cannot be decrypted or parsed, only that file is
        /// deleted. When the index cannot be read or parsed, the whole "Activity" directory is
        /// deleted.
        /// </summary>
        public override void InitInfo(JObject json)
        {
            if (!CacheFile.IsFileExist("Activity/Index"))
            {
                return;
            }
            string indexStr;
            if (CacheFile.Read("Activity/Index", out indexStr))
            {
                try
                {
                    var jArray = JArray.Parse(indexStr);
                    foreach (var item in jArray)
                    {
                        var obj = item.AsObject();
                        if (!CacheFile.IsFileExist("Activity/" + obj["ID"].AsInt()))
                        {
                            continue;
                        }
                        string actStr;
                        if (CacheFile.Read("Activity/" + obj["ID"].AsInt(), out actStr))
                        {
                            try
                            {
                                actStr = DESUtil.DefaultDecrypt(actStr);
                                var actObj = JObject.Parse(actStr);
                                actObj["IsRead"] = obj["IsRead"];
                                // Passes `save` false, because the data has just come from the
                                // cache and writing it back is not needed.
                                AddActivity(obj["ID"].AsInt(), actObj, false);
                                // On success this skips the error log and the file deletion below.
                                continue;
                            }
                            catch (Exception e)
                            {
                                Debug.LogException(e);
                            }
                        }
                        Debug.LogError("Load local activity [" + obj["ID"].AsInt() + "] cache failed! Delete the cache.");
                        CacheFile.DeleteFile("Activity/" + obj["ID"].AsInt());
                    }

                    Singleton<LoadImgManager>.Ins.DeleteImg(null);
                    return;
                }
                catch(Exception e)
                {
                    Debug.LogException(e);
                }
            }
            Debug.LogError("Load local activity index failed! Clear all local cache.");
            CacheFile.DeleteDir("Activity");
        }

        public void GetDownLoadURL(int activityID, Action<bool,string> onDone)
        {
            // Sends the activity ID with the "ScanCode" action and passes the success flag and the
            // reply's first string to `onDone`.
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Activity",
                A = "ScanCode",
                P = new JArray() { activityID },
                CallBack = (pack) =>
                {
                    string url = pack.Msg[0].AsString();
                    if (onDone != null)
                        onDone(pack.Success, url);
                }
            });
        }

        public override void ResetInfo()
        {
            // Drops the Normal and Notice marks and destroys each activity's Lua component before
            // clearing the dictionary, so no component outlives its activity.
            NormalNotifyMark = new NotifyMark();
            NoticeNotifyMark = new NotifyMark();
            foreach (var actInfo in activityDict.Values)
            {
                var luaInst = actInfo.GetLuaComponent();
                if (luaInst != null)
                {
                    GameObject.Destroy(luaInst);
                }
            }
            activityDict.Clear();
            needShow = false;
        }

        protected void UpdateActivityList(JObject noticeList)
        {
            bool needSave = false;
            foreach (var item in noticeList)
            {
                // Server keys are decimal ID strings. `int.Parse` throws on anything else.
                var id = int.Parse(item.Name);
                var json = item.GetObject();
                // A null entry means the server dropped the activity. Otherwise the entry replaces
                // or adds it.
                if (json == null)
                {
                    needSave |= RemoveActivity(id);
                }
                else
                {
                    needSave |= AddActivity(id, json);
                }
            }
            // The index is written at most once per update, and only when an add or a remove
            // reported a change.
            if (needSave)
            {
                SaveIndex();
            }
        }

        protected bool AddActivity(int id, JObject json, bool save = true)
        {
            var activity = this[id];
            // An existing activity is fully removed first: its timer, Lua component and cache file
            // go. Without this, `activityDict.Add` would throw on the duplicate ID.
            if (activity != null)
            {
                // 版本更新 暂时直接重置
                activity = null;
                RemoveActivity(id);
            }
            activity = new ActivityInfo(json);
            activityDict.Add(activity.ID, activity);

            activity.CheckNotify();
            // Relies on `NotifyMark` converting to bool.
            needShow = NormalNotifyMark;

            // Registers the update with the same one-second interval and delegate that
            // `RemoveActivity` later passes to unregister it.
            Client.Timer.AddUpdateTimer(1f, activity.Update);
            if (save)
            {
                var actStr = activity.ToJson().ToString();
                actStr = DESUtil.DefaultEncrypt(actStr);
                CacheFile.Save("Activity/" + id, actStr);
            }
            // Always reports a change, so any added activity triggers `SaveIndex` in
            // `UpdateActivityList`.
            return true;
        }

        protected bool RemoveActivity(int id)
        {
            var actInfo = this[id];
            if (actInfo == null)
            {
                Debug.LogError("RemoveActivity id=" + id + " not exists!");
                // Returns false so that `UpdateActivityList` does not save the index when nothing
                // was removed.
                return false;
            }
            var luaInst = actInfo.GetLuaComponent();
            if (luaInst != null)
            {
                GameObject.Destroy(luaInst);
            }
            // The marks are reset and the tasks disabled before the entry leaves the dictionary,
            // so the activity's notify state and tasks are cleared before it is dropped.
            actInfo.NotifyMark.Reset();
            actInfo.ReadNotifyMark.Reset();
            actInfo.DisableAllTask();
            activityDict.Remove(id);
            Client.Timer.RemoveUpdateTimer(1f, actInfo.Update);
            // The index is not rewritten here. Callers that need it updated call `SaveIndex`.
            CacheFile.DeleteFile("Activity/" + id);

            return true;
        }

        protected void UpdateActivityTask(JObject json)
        {
            foreach (var item in activityDict.Values)
            {
                // Each activity receives the sub-object keyed by its ID as a decimal string.
                item.UpdateState(json[item.ID.ToString()].GetObject());//使用可空对象辅助
            }
        }

        public void SaveIndex()
        {
            JArray jArray = new JArray();
            foreach (var item in activityDict.Values)
            {
                JObject jo = new JObject();
                jo["ID"] = item.ID;
                jo["IsRead"] = item.IsRead;
                jArray.Add(jo);
            }
            // Unlike the per-activity files, the index is saved unencrypted, which matches
            // `InitInfo` parsing it directly.
            CacheFile.Save("Activity/Index", jArray.ToString());
        }

        public void AsynDownloadImage(ActivityType type)
        {
            // Only visible activities of the given type are included, in the sorted order.
            var list = GetActivityList(type);
            if(list == null || list.Count == 0)
            {
                return;
            }
            foreach (var item in list)
            {
                // Activities without a loading picture are skipped.
                if(item.LoadingPic != null)
                    item.LoadingPic.LoadAsync();
            }
        }
    }
}
