/*
 * Builds a Glory grade's map data from one SQLite row: map fields, a level with one enemy group,
 * the score, the icon, the grade name and three chest slots. Chest slots are resolved through
 * Client.Glory, so its chest data must be loaded before these rows are parsed.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;
using XPlugin.Security;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    public class GloryData : MapData
    {
        public List<GloryChestData> Chests;
        public cint Score;
        public SpriteData Icon;
        public string GradeName;

        public GloryData(SqliteDataReader reader)
        {
            MapID = (int)reader.GetValue("ID");
            SceneName = (string)reader.GetValue("SceneName");
            BgMusic = (string)reader.GetValue("BgMusic");
            GradeName = (string)reader.GetValue("Name");
            {
                LevelData = new LevelData();
                LevelData.RoadLine = (int)reader.GetValue("RoadLine");
                LevelData.EnemyGroups = new EnemyGroup[1] {
                    new EnemyGroup() 
                };
                LevelData.EnemyGroups[0].Camera = (float)reader.GetValue("Camera");
            }

            Score = (int)reader.GetValue("Score");
            // The icon ID column may be null and is passed to Client.Icon as a nullable int.
            Icon = Client.Icon[reader.GetNullable<int>("Icon")];

            Chests = new List<GloryChestData>();
            // Always adds three entries, for ChestID_1 to ChestID_3. A null column adds null,
            // which keeps the positions: with only ChestID_2 set, the list is [null, chest, null].
            for (int i = 1; i <= 3; i++)
            {
                int? chestId = reader.GetNullable<int>("ChestID_" + i);
                if (chestId != null)
                {
                    GloryChestData chest = Client.Glory.GetChestData((int)chestId);
                    Chests.Add(chest);
                }
                else
                {
                    Chests.Add(null);
                }
            }
        }
    }
}
