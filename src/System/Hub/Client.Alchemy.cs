/*
 * Static accessor returning the ModAlchemy instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModAlchemy Alchemy
        {
            get { return GetModule<ModAlchemy>(); }
        }
    }
}
