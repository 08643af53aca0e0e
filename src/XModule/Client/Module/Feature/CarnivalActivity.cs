/*
 * Builds a carnival event from server JSON: a list of days, each holding activity entries, plus
 * one main item reward and a task goal. Notify marks are chained activity to day to carnival, so
 * each child mark is linked under its parent. LastDayActivity picks the latest started day, and
 * CanGetReward allows the main reward only after the end time, while it is unclaimed and once some
 * progress exists. GetReward checks that gate, sends the claim request and, on success, updates
 * the bag, the claimed flag and the main reward mark. TaskProgress and HasGetReward are filled in
 * by the carnival module, not by this class.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{

    /// <summary>
    /// 嘉年华
    /// </summary>
    public class CarnivalActivity : ActivityInfoBase
    {
        /// <summary>
        /// Kept in the order of the "Days" array; LastDayActivity returns the last started entry in
        /// this order.
        /// </summary>
        public List<CarnivalDayActivity> DayActivites;
        /// <summary>
        /// Stays null when "Reward" has fewer than two elements.
        /// </summary>
        public ItemInfo ItemReward;
        public int taskGoal; 
        /// <summary>
        /// Number of tasks the server reports as rewarded, recounted by the module on each task
        /// update; CanGetReward needs it above zero.
        /// </summary>
        public int TaskProgress;
        public bool HasGetReward = false;

        public CarnivalActivity(JObject json) : base(json)
        {
            DayActivites = new List<CarnivalDayActivity>();
            foreach (var dayJson in json["Days"].OptArray())
            {
                var day = new CarnivalDayActivity();
                day.Day = dayJson["Day"].AsInt();
                day.Name = dayJson["Name"].OptString();
                day.StartTime = dayJson["StartTime"].AsLong();
                foreach (var actJson in dayJson["Activities"].OptArray())
                {
                    // Each activity is given the carnival ID and its day number along with its own
                    // JSON.
                    var act = new ActivityInfo(actJson.AsObject(), ID, day.Day);
                    act.NotifyMark.SetParentNotify(day.NotifyMark);
                    day.ActivityInfos.Add(act);
                }
                day.NotifyMark.SetParentNotify(NotifyMark);
                DayActivites.Add(day);
            }
            JArray reward = json["Reward"].OptArray();
            // Only the first two elements are used; a shorter array leaves ItemReward null.
            if (reward.Count >= 2)
                ItemReward = new ItemInfo(reward[0].AsInt(), reward[1].AsInt());
            taskGoal = json["TaskGoal"].OptInt(0);
        }
        /// <summary>
        /// Before the carnival begins this is the first day; afterwards it is the last day whose
        /// StartTime has passed. Example: starts 100, 200 and 300 with now 250 gives the second
        /// day. An empty day list throws on the [0] index.
        /// </summary>
        public CarnivalDayActivity LastDayActivity
        {
            get
            {
                CarnivalDayActivity result = DayActivites[0];
                if (IsBegin)
                {
                    foreach (var act in DayActivites)
                    {
                        if(act.IsBegin)
                        {
                            result = act;
                        }
                    }
                }

                return result;
            }
        }
        public bool CanGetReward
        {
            get
            {
                 // Strictly after EndTime, not yet claimed, and at least one task rewarded.
                 return Client.System.NowTimeStamp > EndTime && !HasGetReward && TaskProgress > 0;
            }
        }

        public void GetReward(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            // Rejected locally with no request sent; the callback gets false and a null list.
            if (!CanGetReward)
            {
                if (onDone != null)
                {
                    onDone.Invoke(false, null);
                }
                return;
            }

            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Carnival",
                A = "GetMainReward",
                P = new JArray() { ID },
                CallBack = (pack) =>
                {
                    List<RewardItemInfo> reList = new List<RewardItemInfo>();
                    if (pack.Success)
                    {
                        JArray da = pack.Msg[0].GetArray();
                        if (da != null)
                        {
         
                            foreach (var pair in da)
                            {
                                RewardItemInfo rew = new RewardItemInfo(pair[0].AsInt(), pair[1].AsInt());
                                BagItemInfo bagItem = Client.Bag[rew.Data.ID];
                                // The server value minus the current bag amount, so the pair's
                                // second value is treated as the new total. Example: server 15
                                // with 10 in the bag gives a gain of 5; a missing bag item counts
                                // as 0.
                                rew.Amount = (cint)((int)rew.Amount - (bagItem != null ? bagItem.Amount.Value : 0));
                                reList.Add(rew);
                            }
                        }

                        // Must run after the loop, because the subtraction above needs the bag's
                        // amounts from before this update.
                        Client.Bag.ApplyItemAmount(pack.Msg[0].AsArray(), reList);
                        HasGetReward = true;
                        Client.Carnival.MainRewardMark.ChangeNotify(false);
                    }
                    if (onDone != null)
                    {
                        // On failure the list is empty rather than null.
                        onDone.Invoke(pack.Success, reList);
                    }
                }
            }, false);
        }
    }
    public class CarnivalDayActivity
    {
        public int Day;
        public string Name;
        public NotifyMark NotifyMark = new NotifyMark();
        public List<ActivityInfo> ActivityInfos = new List<ActivityInfo>();
        public long StartTime;
        public bool IsBegin
        {
            get
            {
                // Strictly after StartTime, so a day is not begun at its exact start stamp.
                return Client.System.NowTimeStamp > StartTime;
            }
        }
    }
}
