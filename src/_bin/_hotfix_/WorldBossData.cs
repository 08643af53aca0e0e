using Mono.Data.Sqlite;
using XLua;
using XPlugin.Localize;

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
