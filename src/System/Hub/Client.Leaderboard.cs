/*
 * Static accessor returning the ModLeaderboard instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModLeaderboard Leaderboard
        {
            get { return GetModule<ModLeaderboard>(); }
        }
    }
}
