/*
 * Static accessor returning the ModVIP instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModVIP VIP
        {
            get { return GetModule<ModVIP>(); }
        }
    }
}
