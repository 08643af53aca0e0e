/*
 * Describes one Glory chest type built from an SQLite row, casting its ID, Name and Prefab columns
 * directly.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class GloryChestData
    {
        public int ID;
        public string Name;
        public string Prefab;

        public GloryChestData(SqliteDataReader reader)
        {
            ID = (int)reader.GetValue("ID");
            Name = (string)reader.GetValue("Name");
            Prefab = (string)reader.GetValue("Prefab");
        }
    }
}
