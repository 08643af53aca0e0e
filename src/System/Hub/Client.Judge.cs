/*
 * Static accessor returning the ModJudge instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModJudge Judge
        {
            get { return GetModule<ModJudge>(); }
        }
    }
}
