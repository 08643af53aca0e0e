/*
 * Checks for an exact VIP level and re-evaluates whenever the player's VIP level rises.
 */
namespace GameClient
{
    /// <summary>
    /// VIP等级检测
    /// </summary>
    public class AtVIPLevelChecker: TaskChecker
    {
        protected override EventEnum[] EventEnums => new EventEnum[]
        {
            EventEnum.Player_VIPLevelUp
        };

        public override bool IsShow(TaskInfo taskInfo)
        {
            // Shows the task only once progress reaches the goal, which happens only at the exact
            // level.
            return base.IsShow(taskInfo) && TaskProgress >= TaskGoal;
        }

        public override int TaskProgress
        {
            get
            {
                // With goal 5, VIP 5 gives 5 but VIP 6 gives 0, so a player above the goal does
                // not match.
                return (int)Client.Me.VIPLevel == TaskGoal ? TaskGoal : 0;
            }
        }
    }
}
