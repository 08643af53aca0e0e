/*
 * Static accessor returning the ModEvilArena instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModEvilArena EvilArena
        {
            get { return GetModule<ModEvilArena>(); }
        }
    }
}
