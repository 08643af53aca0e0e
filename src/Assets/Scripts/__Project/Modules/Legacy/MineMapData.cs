/*
 * Builds one mine map entry from a SQLite row, casting each column to int and finding its MineData
 * by level.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class MineMapData
    {
        public int ID;
        public MineData MineData;
        public int Level;
        public int Page0;
        public int Page1;

        public MineMapData(SqliteDataReader reader)
        {
            Page0 = (int)reader.GetValue("Page0");
            Page1 = (int)reader.GetValue("Page1");
            ID = (int)reader.GetValue("ID");
            Level = (int)reader.GetValue("Level");
            // Client.Mine.MineDatas must already hold an entry for this row's level.
            MineData = Client.Mine.MineDatas[Level];
        }
    }
}
