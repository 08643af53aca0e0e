/*
 * Reads one intensify level's Exp value from the current SQLite reader row.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class RuneStoneLevelData
    {
        public int Exp;

        public RuneStoneLevelData(SqliteDataReader reader)
        {
            Exp = (int)reader.GetValue("Exp");
        }
    }
}
