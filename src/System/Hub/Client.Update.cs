/*
 * Static accessor returning the ModUpdate instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModUpdate Update
        {
            get { return GetModule<ModUpdate>(); }
        }
    }
}
