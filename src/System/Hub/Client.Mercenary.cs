/*
 * Static accessor returning the ModMercenary instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModMercenary Mercenary
        {
            get { return GetModule<ModMercenary>(); }
        }
    }
}
