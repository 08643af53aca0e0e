/*
 * Static accessor returning the ModNotification instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModNotification Notification
        {
            get { return GetModule<ModNotification>(); }
        }
    }
}
