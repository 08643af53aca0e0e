/*
 * Static accessor returning the ModGiftPackage instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModGiftPackage GiftPackage
        {
            get { return GetModule<ModGiftPackage>(); }
        }
    }
}
