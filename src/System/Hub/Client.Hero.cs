/*
 * Static accessor returning the ModHero instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModHero Hero
        {
            get { return GetModule<ModHero>(); }
        }
    }
}
