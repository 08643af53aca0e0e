/*
 * One trial stage row: fills the shared MapData fields, links the stage to its chapter by
 * ChapterID, and collects up to two sweep reward items.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 试炼关卡数据
    /// </summary>
    public class TrialData : MapData
    {
        public TrialChapter Chapter;
        public int Index;
        public string MapName;
        public SpriteData Icon;
        public int EnterLevel;

        /// <summary>
        /// 扫荡奖励
        /// </summary>
        public List<ItemInfo> SweepReward = new List<ItemInfo>();

        public TrialData(SqliteDataReader reader)
        {
            // The row's ID is used as the map ID.
            MapID = (int)reader.GetValue("ID");
            // Chapters must already be loaded into Client.Trial for this lookup.
            Chapter = Client.Trial.GetChapter((int)reader.GetValue("ChapterID"));
            Index = (int)reader.GetValue("IndexInChapter");
            MapName = (string)reader.GetValue("MapName");
            Icon = Client.Icon[reader.GetNullable<int>("Icon")];
            EnterLevel = (int)reader.GetValue("EnterLevel");
            RewardPlayerExp = (int)reader.GetValue("RewardPlayerExp");
            RewardHeroExp = (int)reader.GetValue("RewardHeroExp");
            SceneName = (string)reader.GetValue("SceneName");
            BgMusic = (string)reader.GetValue("BgMusic");
            SkillFactor = (float)reader.GetValue("SkillFactor");
            // The level buff, level data and drop strings are handed to MapData setters for
            // parsing.
            SetLevelBuff((string)reader.GetValue("LevelBuff"));
            SetLevelData((string)reader.GetValue("LevelData"));
            SetDropItems((string)reader.GetValue("DropItems"));
            // Reads SweepReward1_ID/_Amount and SweepReward2_ID/_Amount; a null ID skips that
            // reward and its amount column.
            for (int i = 1; i <= 2; i++)
            {
                int? id = reader.GetNullable<int>("SweepReward" + i + "_ID");
                if (id != null)
                {
                    SweepReward.Add(new ItemInfo(id.Value, (int)reader.GetValue("SweepReward" + i + "_Amount")));
                }
            }
        }
    }
}
