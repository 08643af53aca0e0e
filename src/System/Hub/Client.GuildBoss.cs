/*
 * Static accessor returning the ModGuildBoss instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModGuildBoss GuildBoss
        {
            get { return GetModule<ModGuildBoss>(); }
        }
    }
}
