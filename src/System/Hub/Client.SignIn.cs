/*
 * Static accessor returning the ModSignIn instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModSignIn SignIn
        {
            get { return GetModule<ModSignIn>(); }
        }
    }
}
