/*
 * Builds an arena map from a table row, creating level data with one enemy group that gets its
 * camera value from the row, along with the road line; the group gets no enemies here.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 竞技场地图
    /// </summary>
    public class ArenaData : MapData
    {
        public ArenaData(SqliteDataReader reader)
        {
            MapID = (int)reader.GetValue("ID");
            SceneName = (string)reader.GetValue("SceneName");
            BgMusic = (string)reader.GetValue("BgMusic");
            LevelData = new LevelData();
            LevelData.RoadLine = (int)reader.GetValue("RoadLine");
            LevelData.EnemyGroups = new EnemyGroup[1] { new EnemyGroup() };
            LevelData.EnemyGroups[0].Camera = (float)reader.GetValue("Camera");
        }
    }
}
