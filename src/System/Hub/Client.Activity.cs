/*
 * Static accessor returning the ModActivity instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModActivity Activity
        {
            get { return GetModule<ModActivity>(); }
        }
    }
}
