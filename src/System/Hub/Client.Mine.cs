/*
 * Static accessor returning the ModMine instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModMine Mine
        {
            get { return GetModule<ModMine>(); }
        }
    }
}
