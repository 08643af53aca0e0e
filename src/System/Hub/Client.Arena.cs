/*
 * Static accessor returning the ModArena instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModArena Arena
        {
            get { return GetModule<ModArena>(); }
        }
    }
}
