/*
 * Static accessor returning the ModBag instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModBag Bag
        {
            get { return GetModule<ModBag>(); }
        }
    }
}
