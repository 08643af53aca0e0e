/*
 * Static accessor returning the ModTrial instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModTrial Trial
        {
            get { return GetModule<ModTrial>(); }
        }
    }
}
