/*
 * Exposes the player module from GetModule, plus Me as a shortcut to Player.Me.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModPlayer Player
        {
            get { return GetModule<ModPlayer>(); }
        }

        public static MeInfo Me
        {
            get { return Player.Me; }
        }
    }
}
