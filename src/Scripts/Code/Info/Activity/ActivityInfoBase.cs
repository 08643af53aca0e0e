/*
 * Holds the common data of an activity parsed from a JSON object, answers time-window questions
 * against the client's current timestamp, and formats those times as display text. The constructor
 * parses all fields, runs the activity's Lua script with this object exposed to it, and links the
 * read mark under the main notification mark. Reading an activity updates the read mark and saves
 * through Client.Activity, and ToJson writes back the parsed fields.
 */
using System;
using XPlugin.Data.Json;
using XPlugin.XLua;
using XLua;

namespace GameClient
{
    public class ActivityInfoBase
    {
        /// <summary>
        /// Parent mark for the activity; ReadNotifyMark is linked under it, and daily task marks
        /// link under it as well.
        /// </summary>
        public NotifyMark NotifyMark;
        public NotifyMark ReadNotifyMark;
        public int ID;
        public int Version;
        /// <summary>
        /// Display window; a ShowTimeEnd of 0 means the activity is shown with no end.
        /// </summary>
        public long ShowTimeBegin;
        public long ShowTimeEnd;
        public string Title;
        /// <summary>
        /// Active window, compared with Client.System.NowTimeStamp and differenced as seconds; an
        /// EndTime of 0 means the activity never ends.
        /// </summary>
        public long StartTime;
        public long EndTime;
        public string Detail;
        public string Lua;
        public bool IsRead;
        public LuaTable LuaScript;

        public ActivityInfoBase(JObject json)
        {
            NotifyMark = new NotifyMark();
            ReadNotifyMark = new NotifyMark();
            ID = json["ID"].AsInt();
            Version = json["Version"].AsInt();
            ShowTimeBegin = json["ShowTimeBegin"].AsLong();
            ShowTimeEnd = json["ShowTimeEnd"].AsLong();
            Title = json["Title"].AsString();
            StartTime = json["StartTime"].AsLong();
            EndTime = json["EndTime"].AsLong();
            Detail = json["Detail"].OptString();
            Lua = json["Lua"].GetString();
            IsRead = json["IsRead"].OptBool(false);
            // Runs after all fields are parsed so the script sees them through the
            // CurrentActivityInfo global.
            ExecLua();
            ReadNotifyMark.SetParentNotify(NotifyMark);
        }

        public bool IsShow
        {
            get
            {
                var time = Client.System.NowTimeStamp;
                // Start is inclusive and end exclusive: with ShowTimeBegin 100 and ShowTimeEnd
                // 200, times 100 to 199 are shown.
                return time >= ShowTimeBegin && (time < ShowTimeEnd || ShowTimeEnd == 0);
            }
        }

        public bool IsBegin
        {
            get
            {
                return GetState() == ActivityState.Started;
            }
        }

        public ActivityState GetState()
        {
            var time = Client.System.NowTimeStamp;
            // For StartTime 1000 and EndTime 2000, now 999 is Before, 1000 to 1999 is Started, and
            // 2000 or later is Ended; with EndTime 0, any time from 1000 on is Started.
            if (time < StartTime)
            {
                return ActivityState.Before;
            }
            if (EndTime == 0 || time < EndTime)
            {
                return ActivityState.Started;
            }
            return ActivityState.Ended;
        }

        public string GetTimeDesc(ActivityTimeType type = ActivityTimeType.Normal)
        {
            // Short omits the year and minutes, while Normal uses year-month-day hour:minute; an
            // open-ended activity shows only its start time with a start suffix.
            switch (type)
            {
                case ActivityTimeType.Short:
                    if (EndTime == 0)
                    {
                        return StartTime.ToDateTime().ToString("M月d日HH时") + "开始";
                    }
                    else
                    {
                        var beginStr = StartTime.ToDateTime().ToString("M月d日HH时");
                        var endStr = EndTime.ToDateTime().ToString("M月d日HH时");
                        return beginStr + "至" + endStr;
                    }
                default:
                    if (EndTime == 0)
                    {
                        return StartTime.ToDateTime().ToString("yyyy-M-d HH:mm") + " 开始";
                    }
                    else
                    {
                        var beginStr = StartTime.ToDateTime().ToString("yyyy-M-d HH:mm");
                        var endStr = EndTime.ToDateTime().ToString("yyyy-M-d HH:mm");
                        return beginStr + " 至 " + endStr;
                    }
            }
        }
        public string GetStateDesc()
        {
            var now = Client.System.NowTimeStamp;
            TimeSpan ts;
            string tips;
            // Before the start it counts down to StartTime; after the start it counts down to
            // EndTime, or returns fixed text when EndTime is 0 or has already passed.
            if (now < StartTime)
            {
                ts = TimeSpan.FromSeconds(StartTime - now);
                tips = "开始";
            }
            else
            {
                if (EndTime == 0)
                {
                    return "长期有效";
                }
                if (now < EndTime)
                {
                    ts = TimeSpan.FromSeconds(EndTime - now);
                    tips = "结束";
                }
                else
                {
                    return "已结束";
                }
            }
            // Only the largest non-zero unit is shown, truncated: 90000 seconds left is 1 day and
            // 1 hour, so it shows 1 day, and anything under a minute falls through to the "soon"
            // text.
            if (ts.Days > 0)
            {
                return ts.Days + "天后" + tips;
            }
            if (ts.Hours > 0)
            {
                return ts.Hours + "小时后" + tips;
            }
            if (ts.Minutes > 0)
            {
                return ts.Minutes + "分钟后" + tips;
            }
            return "即将" + tips;
        }

        public void Read()
        {
            // Only the first call changes anything, so the notify update and the save happen once.
            if (!IsRead)
            {
                IsRead = true;
                CheckNotify();
                Client.Activity.SaveIndex();
            }
        }

        public virtual JObject ToJson()
        {
            return new JObject()
            {
                ["ID"] = ID,
                ["Version"] = Version,
                ["ShowTimeBegin"] = ShowTimeBegin,
                ["ShowTimeEnd"] = ShowTimeEnd,
                ["Title"] = Title,
                ["StartTime"] = StartTime,
                ["EndTime"] = EndTime,
                ["Detail"] = Detail,
                ["Lua"] = Lua,
            };
        }

        protected void ExecLua()
        {
            if (!string.IsNullOrEmpty(Lua))
            {
                // The global is set only for the duration of DoString so the script can capture
                // this activity, and it is cleared afterwards; a non-table result leaves LuaScript
                // null.
                LuaApp.Ins.GetState()["CurrentActivityInfo"] = this;
                var result = LuaApp.Ins.DoString(Lua, "Activity:" + ID);
                LuaScript = result as LuaTable;
                LuaApp.Ins.GetState()["CurrentActivityInfo"] = null;
            }
        }

        public LuaComponent GetLuaComponent()
        {
            if (LuaScript != null)
            {
                // Null when there is no script or when its "Com" entry is not a LuaComponent.
                return LuaScript["Com"] as LuaComponent;
            }
            else
            {
                return null;
            }
        }

        public void CheckNotify()
        {
            // The read mark is lit while the activity is unread.
            ReadNotifyMark.ChangeNotify(!IsRead);
        }
    }
}
