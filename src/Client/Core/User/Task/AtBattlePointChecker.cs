/*
 * Reports the player's current total battle power as progress, read live each time and never
 * stored.
 */
namespace GameClient
{
    /// <summary>
    /// 战斗力检测
    /// </summary>
    public class AtBattlePointChecker : TaskChecker
    {
        public override int TaskProgress
        {
            get
            {
                return Client.Me.GetTotalBattlePower();
            }
        }
    }
}
