/*
 * Stands for a requirement that cannot be met: progress is fixed at 0 against a goal of 1, so it
 * never reaches the goal.
 */
namespace GameClient
{
    /// <summary>
    /// 未来开启检测
    /// </summary>
    public class NotOpenChecker : TaskChecker
    {
        public override int TaskProgress
        {
            get
            {
                return 0;
            }
        }

        public override int TaskGoal
        {
            get
            {
                return 1;
            }
        }
    }
}
