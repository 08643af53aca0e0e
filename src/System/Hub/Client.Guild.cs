/*
 * Static accessor returning the ModGuild instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModGuild Guild
        {
            get { return GetModule<ModGuild>(); }
        }
    }
}
