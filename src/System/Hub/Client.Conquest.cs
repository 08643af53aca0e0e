/*
 * Static accessor returning the ModConquest instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModConquest Conquest { get { return GetModule<ModConquest>(); } }
    }
}
