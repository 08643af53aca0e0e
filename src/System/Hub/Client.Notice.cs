/*
 * Static accessor returning the ModNotice instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModNotice Notice
        {
            get { return GetModule<ModNotice>(); }
        }
    }
}
