/*
 * Static accessor returning the ModActivityShop instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModActivityShop ActivityShop
        {
            get { return GetModule<ModActivityShop>(); }
        }
    }
}
