/*
 * Level model for a rune stone's intensify track, backed by a per-rating table from
 * Client.RuneStone that is keyed by level and read as cumulative exp thresholds. It supplies the
 * level bounds, the progress-bar values at max level and the display labels. The table must be
 * swapped through ChangeData whenever the owning stone's data changes.
 */
using System.Collections.Generic;
using XPlugin.Data;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using Mono.Data.Sqlite;
using XPlugin.Security;
using UnityEngine;


namespace GameClient
{
    public class RuneStoneLevel : LevelModel
    {
        /// <summary>
        /// Keys are levels starting at 0, and MaxLevel assumes they run without gaps up to Count -
        /// 1.
        /// </summary>
        SortedList<int, RuneStoneLevelData> list;

        public RuneStoneLevel(RuneStone data, int level, int exp = 0)
            :base(level, exp)
        {
            list = Client.RuneStone.GetIntensifyData((int)data.Rating);
        }

        public void ChangeData(RuneStone data)
        {
            list = Client.RuneStone.GetIntensifyData((int)data.Rating);
        }


        /// <summary>
        /// A level missing from the table is logged and treated as 0 exp instead of throwing.
        /// </summary>
        public override int GetExpByLevel(int level)
        {
            if (list.ContainsKey(level))
            {
                return list[level].Exp;
            }
            else
            {
                UnityEngine.Debug.LogError("RuneStone level " + level + " not exist!");
                return 0;
            }
        }

        public override int MaxLevel
        {
            get
            {
                // A table with keys 0, 1 and 2 gives MaxLevel 2. A single-entry table gives 0,
                // which RuneStoneInfo treats as not intensifiable.
                return list.Count - 1;
            }
        }

        public override int MinLevel
        {
            get
            {
                return 0;
            }
        }

        public override int NowLevelExp
        {
            get
            {
                // At max level the bar shows the last level's span as full. With thresholds 100,
                // 300, 600, nowlevel is 1, and both this and NowLevelMaxExp return 300 - 100 =
                // 200. The MaxLevel > MinLevel check keeps a one-level table from looking up level
                // -1.
                if (IsMaxLevel && MaxLevel > MinLevel)
                {
                    var nowlevel = Level - 1;
                    if (nowlevel == MinLevel)
                    {
                        return (XPlugin.Security.AntiCheatValue.cint)Exp;
                    }
                    else
                    {
                        return GetExpByLevel(nowlevel) - GetExpByLevel(nowlevel - 1);
                    }
                }
                return base.NowLevelExp;
            }
        }

        public override int NowLevelMaxExp
        {
            get
            {
                if (IsMaxLevel && MaxLevel > MinLevel)
                {
                    var nowlevel = Level - 1;
                    // When the previous level is 0 there is no lower entry to subtract, so level
                    // 0's threshold is the whole span.
                    if (nowlevel == MinLevel)
                    {
                        return GetExpByLevel(nowlevel);
                    }
                    else
                    {
                        return GetExpByLevel(nowlevel) - GetExpByLevel(nowlevel - 1);
                    }
                }
                return base.NowLevelMaxExp;
            }
        }

        public string DisplayNowLevel
        {
            get
            {
                if (Level == MinLevel)
                {
                    return "未强化";
                }
                else
                {
                    return "强化" + Level + "级";
                }
            }
        }

        public string DisplayNextLevel
        {
            get
            {
                if (IsMaxLevel)
                {
                    return "满级";
                }
                else
                {
                    return "强化" + (Level + 1) + "级";
                }
            }
        }
    }
}
