/*
 * Static accessor returning the ModFriend instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModFriend Friend
        {
            get { return GetModule<ModFriend>(); }
        }
    }
}
