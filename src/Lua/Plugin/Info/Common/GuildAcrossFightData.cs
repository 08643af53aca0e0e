/*
 * Builds one match-day map record from a row of the GuildAcross SQLite table, filling the
 * inherited map fields so the day loads like an ordinary map. Day and MapID both come from the Day
 * column. The level gets a single enemy group that holds only a camera value, and a null Limit
 * becomes an empty string.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 跨服公会战每个比赛日的地图与限制说明（GuildAcross 表，按星期 Day 索引）
    /// </summary>
    public class GuildAcrossFightData : MapData
    {
        public GuildAcrossFightStage Day;

        /// <summary>
        /// 本场限制说明
        /// </summary>
        public string Limit;

        public GuildAcrossFightData(SqliteDataReader reader)
        {
            Day = (GuildAcrossFightStage)(int)reader.GetValue("Day");
            MapID = (int)reader.GetValue("Day");
            SceneName = (string)reader.GetValue("SceneName");
            BgMusic = (string)reader.GetValue("BgMusic");
            LevelData = new LevelData();
            LevelData.RoadLine = (int)reader.GetValue("RoadLine");
            LevelData.EnemyGroups = new EnemyGroup[1] { new EnemyGroup() };
            LevelData.EnemyGroups[0].Camera = (float)reader.GetValue("Camera");
            Limit = reader.GetNullableString("Limit") ?? string.Empty;
        }
    }
}
