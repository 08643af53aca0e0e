/*
 * Static accessor returning the ModShop instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModShop Shop
        {
            get { return GetModule<ModShop>(); }
        }
    }
}
