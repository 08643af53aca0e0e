/*
 * Completes as soon as any child checker has completed, reporting progress as 0 or 1 against a
 * fixed goal of 1.
 */
namespace GameClient
{
    /// <summary>
    /// 或组合检测
    /// </summary>
    public class ComboOrChecker : ComboChecker
    {
        public override int TaskProgress
        {
            get
            {
                // Returns at the first completed child; an empty list gives 0.
                foreach (var checker in CheckerList)
                {
                    if (checker.Completed)
                        return 1;                        
                }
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
