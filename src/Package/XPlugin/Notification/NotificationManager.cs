/*
 * Keeps a static id-keyed table of scheduled notifications with their text, fire time and repeat
 * flag, and logs each change. Both scheduling methods compute a fire time and go through Schedule,
 * which initializes on first use and replaces any earlier entry with the same id.
 * CheckNotification reads the table and drops one-shot entries whose time has passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace XPlugin.Notification
{
    // 本地推送：记录已安排的通知（id → 内容、时间），交给系统推送服务的部分只输出日志（本环境没有系统推送）
    public static class NotificationManager
    {
        private class Scheduled
        {
            public string Message;
            public DateTime FireTime;
            public bool Repeat;
        }

        private static readonly Dictionary<int, Scheduled> scheduled = new Dictionary<int, Scheduled>();
        private static bool inited;

        public static void Init()
        {
            inited = true;
            Debug.Log("[Notification] Init");
        }

        // 每天 hour 点推送（isRepeatDay: 每天重复）
        public static void NotificationMessage_Hour(string message, int id, int hour, bool isRepeatDay)
        {
            DateTime now = DateTime.Now;
            // Example: at 15:30 with hour 9 this gives today 9:00, which has passed, so it moves
            // to tomorrow 9:00; hour 20 stays today.
            DateTime fire = now.Date.AddHours(hour);
            if (fire <= now)
                fire = fire.AddDays(1);
            Schedule(id, message, fire, isRepeatDay);
        }

        // seconds 秒后推送
        public static void NotificationMessage_Second(string message, int id, double seconds, bool isRepeat)
        {
            Schedule(id, message, DateTime.Now.AddSeconds(seconds), isRepeat);
        }

        private static void Schedule(int id, string message, DateTime fire, bool repeat)
        {
            if (!inited)
                Init();
            // Reusing an id overwrites the earlier entry.
            scheduled[id] = new Scheduled { Message = message, FireTime = fire, Repeat = repeat };
            Debug.Log("[Notification] Schedule id=" + id + " at " + fire.ToString("yyyy-MM-dd HH:mm:ss") + (repeat ? " (repeat)" : "") + ": " + message);
        }

        public static bool CheckNotification(int id)
        {
            Scheduled s;
            if (!scheduled.TryGetValue(id, out s))
                return false;
            // A repeating entry stays true until cleaned; a one-shot entry past its fire time is
            // removed on this check and reported false.
            if (!s.Repeat && s.FireTime <= DateTime.Now)
            {
                scheduled.Remove(id);
                return false;
            }
            return true;
        }

        public static void CleanNotification(int id)
        {
            scheduled.Remove(id);
            Debug.Log("[Notification] Clean id=" + id);
        }

        public static void CleanAllNotification()
        {
            scheduled.Clear();
            Debug.Log("[Notification] Clean all");
        }
    }
}
