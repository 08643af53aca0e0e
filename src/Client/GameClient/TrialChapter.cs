/*
 * One trial chapter row from the database: static settings, open weekdays, an optional Santa with
 * its rate, and its trials in key order. Play counts and limits are computed on every read from
 * daily values and the player's VIP data, so they need no refresh.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 试炼章节
    /// </summary>
    public class TrialChapter
    {
        public int ID;
        public string Name;
        public string Description;
        public SpriteData Icon;
        public TrialType TrialType;
        /// <summary>
        /// 可上阵的英雄类型（HeroType 位标记）
        /// </summary>
        public int HeroType;
        public int EnterStamina;
        /// <summary>
        /// 阵容建议
        /// </summary>
        public string Advice;
        /// <summary>
        /// 开放的星期（0为星期日），为空则每天开放
        /// </summary>
        public List<DayOfWeek> OpenDays = new List<DayOfWeek>();

        public SantaData Santa;
        public int SantaRate;

        public SortedList<int, TrialInfo> Trials = new SortedList<int, TrialInfo>();

        /// <summary>
        /// 在同类试炼章节中的序号（从0开始）
        /// </summary>
        public int Index
        {
            // Position in Client.Trial's chapter list for this trial type; -1 if the chapter is
            // not in that list.
            get { return Client.Trial.GetAllChapters(TrialType).IndexOf(this); }
        }

        public TrialChapter(SqliteDataReader reader)
        {
            // The unboxing casts need each column to come back as exactly the cast type.
            ID = (int)reader.GetValue("ID");
            Name = (string)reader.GetValue("Name");
            Description = (string)reader.GetValue("Description");
            Icon = Client.Icon[reader.GetNullable<int>("Icon")];
            TrialType = (TrialType)(int)reader.GetValue("TrialType");
            HeroType = (int)reader.GetValue("HeroType");
            EnterStamina = (int)reader.GetValue("EnterStamina");
            // A null Advice becomes an empty string, so the text is never null.
            Advice = reader.GetNullableString("Advice") ?? string.Empty;

            var days = reader.GetNullableString("OpenDays");
            if (days != null)
            {
                // E.g. "0|6" opens the chapter on Sunday and Saturday; each piece must parse as an
                // integer.
                foreach (var d in days.Split('|'))
                {
                    OpenDays.Add((DayOfWeek)int.Parse(d));
                }
            }

            var santaID = reader.GetNullable<int>("SantaID");
            if (santaID != null)
            {
                Santa = Client.Hero.GetSantaData((int)santaID);
                // SantaRate is read only when SantaID is set; otherwise it stays 0 and Santa stays
                // null.
                SantaRate = (int)reader.GetValue("SantaRate");
            }
        }

        /// <summary>
        /// 今日已挑战次数
        /// </summary>
        public int TodayPlayedTimes
        {
            // E.g. chapter ID 12 keeps its count under "Trial_12_Played", which reads as 0 when
            // unset.
            get { return Client.System.DailyValue["Trial_" + ID + "_Played"].OptInt(0); }
            set { Client.System.DailyValue["Trial_" + ID + "_Played"] = value; }
        }

        /// <summary>
        /// 每日挑战次数上限（按VIP等级），0为不限
        /// </summary>
        public int PlayLimit
        {
            get
            {
                var vip = Client.Me.VIPLevel.Data;
                // Supply trials use the VIP Trial1_Enter limit; every other type uses
                // Trial2_Enter.
                return TrialType == TrialType.Supply ? vip.Trial1_Enter : vip.Trial2_Enter;
            }
        }

        /// <summary>
        /// 今日剩余挑战次数
        /// </summary>
        public int RemainPlayTimes
        {
            get
            {
                if (PlayLimit > 0)
                {
                    int value = PlayLimit - TodayPlayedTimes;
                    // E.g. a limit of 5 with 7 plays gives 0, not -2.
                    return value < 0 ? 0 : value;
                }
                // Without a limit, there is always one play left.
                return 1;
            }
        }

        /// <summary>
        /// 今日是否开放
        /// </summary>
        public bool TodayCanEnter
        {
            // Uses the weekday of Client.System.NowTime.
            get { return OpenDays.Count == 0 || OpenDays.Contains(Client.System.NowTime.DayOfWeek); }
        }

        /// <summary>
        /// 本章各关展示的掉落物
        /// </summary>
        public List<ItemData> GetDisplayDropItems()
        {
            var list = new List<ItemData>();
            foreach (var trial in Trials.Values)
            {
                foreach (var item in trial.Data.GetDisplayDropItems())
                {
                    // Items shared by several trials are listed once, in first-seen order.
                    if (!list.Contains(item))
                    {
                        list.Add(item);
                    }
                }
            }
            return list;
        }
    }
}
