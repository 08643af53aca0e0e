/*
 * Static accessor returning the ModInvite instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModInvite Invite
        {
            get { return GetModule<ModInvite>(); }
        }
    }
}
