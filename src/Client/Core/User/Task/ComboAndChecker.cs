/*
 * Completes only when every child checker has completed, reporting progress as 0 or 1 against a
 * fixed goal of 1.
 */
namespace GameClient
{
    /// <summary>
    /// 与组合检测
    /// </summary>
    public class ComboAndChecker : ComboChecker
    {
        public override int TaskProgress
        {
            get
            {
                // One unfinished child is enough for 0; an empty list gives 1.
                foreach (var checker in CheckerList)
                {
                    if (checker.Completed == false)
                        return 0;
                }
                return 1;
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
