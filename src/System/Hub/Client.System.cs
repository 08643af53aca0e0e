/*
 * Static accessor returning the ModSystem instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModSystem System
        {
            get { return GetModule<ModSystem>(); }
        }
    }
}
