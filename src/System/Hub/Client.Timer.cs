/*
 * Static accessor returning the ModTimer instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModTimer Timer
        {
            get { return GetModule<ModTimer>(); }
        }
    }
}
