/*
 * Static accessor returning the ModGuide instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModGuide Guide
        {
            get { return GetModule<ModGuide>(); }
        }
    }
}
