/*
 * Adds nothing to BossData; both constructors pass straight to the base, one filling from a
 * database row.
 */
using Mono.Data.Sqlite;
using XLua;

namespace GameClient
{
    public class WorldBossData : BossData
    {
        public WorldBossData()
            : base()
        {
        }

        public WorldBossData(SqliteDataReader reader)
            : base(reader)
        {
        }
    }
}
