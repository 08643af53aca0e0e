/*
 * Static accessor returning the ModBuff instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModBuff Buff
        {
            get { return GetModule<ModBuff>(); }
        }
    }
}
