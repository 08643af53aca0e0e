/*
 * Builds evil arena map data from one SQLite row: map ID, scene name and music, plus a level with
 * exactly one enemy group whose road line and camera value come from the row.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class EvilData : MapData
    {
        public EvilData(SqliteDataReader reader)
        {
            MapID = (int)reader.GetValue("ID");
            SceneName = (string)reader.GetValue("SceneName");
            BgMusic = (string)reader.GetValue("BgMusic");
            {
                LevelData = new LevelData { EnemyGroups = new EnemyGroup[1] { new EnemyGroup() } };
                LevelData.RoadLine = (int)reader.GetValue("RoadLine");
                LevelData.EnemyGroups[0].Camera = (float)reader.GetValue("Camera");

            }
        }
    }
}
