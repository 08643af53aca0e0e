/*
 * Static accessor returning the ModRuneStone instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModRuneStone RuneStone
        {
            get { return GetModule<ModRuneStone>(); }
        }
    }
}
