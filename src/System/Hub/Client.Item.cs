/*
 * Static accessor returning the ModItem instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModItem Item
        {
            get { return GetModule<ModItem>(); }
        }
    }
}
