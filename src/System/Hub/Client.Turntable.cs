/*
 * Static accessor returning the ModTurntable instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModTurntable Turntable
        {
            get { return GetModule<ModTurntable>(); }
        }
    }
}
