/*
 * Completes on one calendar day, given as "month,day" in the task parameter, by comparing it with
 * the client's current date.
 */
using System;

namespace GameClient
{
    /// <summary>
    /// 指定日期检测
    /// </summary>
    public class AtDateChecker : TaskChecker
    {
        private int m;
        private int d;

        public override void SetTaskParam(string paramStr)
        {
            // "2,14" gives month 2 and day 14; the parameter needs at least two comma-separated
            // integers, or parsing throws.
            var strs = paramStr.Split(",".ToCharArray());
            m = int.Parse(strs[0]);
            d = int.Parse(strs[1]);
        }

        public override string ProgressStr
        {
            get
            {
                // Chooses between two status texts depending on whether progress has reached the
                // goal.
                if (TaskProgress < TaskGoal)
                    return "未签到";
                return "已签到";
            }
        }

        public override int TaskProgress
        {
            get
            {
                // Progress is 1 only on the matching day and returns to 0 afterwards, because
                // nothing is stored.
                if (m == Client.System.CurrentMonth && d == Client.System.CurrentDay)
                    return 1;
                return 0;
            }
        }
    }
}
