/*
 * Static accessor returning the ModIAP instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModIAP IAP
        {
            get { return GetModule<ModIAP>(); }
        }
    }
}
