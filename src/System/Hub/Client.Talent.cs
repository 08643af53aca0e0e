/*
 * Static accessor returning the ModTalent instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModTalent Talent
        {
            get { return GetModule<ModTalent>(); }
        }
    }
}
