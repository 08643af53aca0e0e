/*
 * Static accessor returning the ModAnalytics instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModAnalytics Analytics
        {
            get { return GetModule<ModAnalytics>(); }
        }
    }
}
