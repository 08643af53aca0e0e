/*
 * Static accessor returning the ModChat instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModChat Chat
        {
            get { return GetModule<ModChat>(); }
        }
    }
}
