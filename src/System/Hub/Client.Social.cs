/*
 * Static accessor returning the ModSocial instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModSocial Social
        {
            get { return GetModule<ModSocial>(); }
        }
    }
}
