/*
 * Supplies guild experience requirements and the level cap to the LevelModel base by reading the
 * client's guild level table.
 */
using XPlugin.Security;
using UnityEngine;

namespace GameClient
{
    public class GuildLevel : LevelModel
    {
        public GuildLevel(int level, int exp) : base(level, exp) { }

        public override int GetExpByLevel(int level)
        {
            if (Client.Guild.Levels.ContainsKey(level))
                return Client.Guild.Levels[level].Exp;
            // A level missing from the table logs an error and yields 0 experience.
            Debug.LogError("Guild level " + level + " not exist!");
            return 0;
        }

        public override int MaxLevel { get { return Client.Guild.MaxLevel; } }
    }
}
