/*
 * One row of the artifact rating table: the display name, icon and frames, the enhancement
 * experience values, and the talent gem costs.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    /// <summary>
    /// 神器品质数据（ArtifactRating表），神器与神器天赋共用
    /// </summary>
    public class ArtifactRatingData
    {
        /// <summary>
        /// Rating is the key under which ModArtifact.Ratings stores this row.
        /// </summary>
        public int Rating;
        public string Name;
        public SpriteData Icon;
        public SpriteData Frame;
        public SpriteData NormalFrame;
        public SpriteData SkillFrame;
        /// <summary>
        /// 作为强化材料时的基础经验
        /// </summary>
        public cint ExpBase;
        /// <summary>
        /// 作为强化材料时已有经验的折算比例
        /// </summary>
        public float ExpConvert;
        /// <summary>
        /// 重置一个天赋槽的钻石
        /// </summary>
        public cint ResetCostGem;
        /// <summary>
        /// 置换一次天赋的钻石
        /// </summary>
        public cint ExchangeCostGem;

        public ArtifactRatingData(SqliteDataReader reader)
        {
            // The unboxing casts need each column to come back as exactly the cast type, e.g.
            // ExpConvert as a float.
            Rating = (int)reader.GetValue("Rating");
            Name = (string)reader.GetValue("Name");
            // Each sprite column is nullable and is looked up through Client.Icon.
            Icon = Client.Icon[reader.GetNullable<int>("Icon")];
            Frame = Client.Icon[reader.GetNullable<int>("Frame")];
            NormalFrame = Client.Icon[reader.GetNullable<int>("NormalFrame")];
            SkillFrame = Client.Icon[reader.GetNullable<int>("SkillFrame")];
            // The int values go into cint fields through cint's conversion from int.
            ExpBase = (int)reader.GetValue("ExpBase");
            ExpConvert = (float)reader.GetValue("ExpConvert");
            ResetCostGem = (int)reader.GetValue("ResetCostGem");
            ExchangeCostGem = (int)reader.GetValue("ExchangeCostGem");
        }
    }
}
