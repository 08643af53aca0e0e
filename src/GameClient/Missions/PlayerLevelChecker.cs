/*
 * Reports the player's current level as progress, read live from Client.Me, and listens for
 * level-up events. No stat is stored or updated.
 */
namespace GameClient
{
    public class PlayerLevelChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums
        {
            get
            {
                return new EventEnum[]{EventEnum.Player_LevelUp};
            }
        }

        public override int TaskProgress
        {
            get 
            { 
                return Client.Me.Level;
            }
        }
    }
}
