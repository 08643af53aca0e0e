/*
 * Static accessor returning the ModMailbox instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModMailbox Mailbox
        {
            get { return GetModule<ModMailbox>(); }
        }
    }
}
