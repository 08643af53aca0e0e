/*
 * Supplies hero-specific data to LevelModel: experience per level comes from the shared
 * Client.Hero.LevelExp table, and the level cap comes from Client.Me.MaxHeroLevel.
 */
namespace GameClient
{
    public class HeroLevel : LevelModel
    {
        public HeroLevel(int level, int exp) :
            base(level, exp)
        {
        }

        public override int GetExpByLevel(int level)
        {
            if (Client.Hero.LevelExp.ContainsKey(level))
                return Client.Hero.LevelExp[level];
            // A level missing from the table logs an error and yields 0 rather than throwing.
            UnityEngine.Debug.LogError("Hero level " + level + " not exist!");
            return 0;
        }

        public override int MaxLevel
        {
            get { return Client.Me.MaxHeroLevel; }
        }
    } // class HeroLevel
} // namespace GameClient
