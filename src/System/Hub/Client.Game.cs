/*
 * Static accessor returning the ModGame instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModGame Game
        {
            get { return GetModule<ModGame>(); }
        }
    }
}
