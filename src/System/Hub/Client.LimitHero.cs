/*
 * Static accessor returning the ModLimitHero instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModLimitHero LimitHero
        {
            get { return GetModule<ModLimitHero>(); }
        }
    }
}
