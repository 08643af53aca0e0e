/*
 * A task checker that lists the VIP level-up event and reports the player's current VIP level as
 * its progress.
 */
namespace GameClient
{
    /// <summary>
    /// VIP等级达到检测
    /// </summary>
    public class VIPLevelChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums => new EventEnum[]
        {
            EventEnum.Player_VIPLevelUp
        };

        public override int TaskProgress
        {
            get
            {
                return Client.Me.VIPLevel;
            }
        }
    }
}
