/*
 * Static accessor returning the ModIcon instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModIcon Icon
        {
            get { return GetModule<ModIcon>(); }
        }
    }
}
