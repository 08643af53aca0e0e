/*
 * Static accessor returning the ModAltar instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModAltar Altar
        {
            get { return GetModule<ModAltar>(); }
        }
    }
}
