/*
 * Static accessor returning the ModScript instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModScript Script
        {
            get { return GetModule<ModScript>(); }
        }
    }
}
