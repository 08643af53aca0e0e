/*
 * Static accessor returning the ModMelee instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModMelee Melee
        {
            get { return GetModule<ModMelee>(); }
        }
    }
}
