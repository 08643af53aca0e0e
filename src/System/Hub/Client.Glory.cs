/*
 * Static accessor returning the ModGlory instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModGlory Glory
        {
            get { return GetModule<ModGlory>(); }
        }
    }
}
