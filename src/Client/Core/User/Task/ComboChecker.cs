/*
 * Groups several child checkers under one checker, shares its enabled state with them, and
 * re-checks itself whenever a child completes or fails.
 */
using System.Collections.Generic;

namespace GameClient
{
    /// <summary>
    /// 组合检测
    /// </summary>
    public abstract class ComboChecker : TaskChecker
    {
        /// <summary>
        /// 任务检测器列表
        /// </summary>
        public List<TaskChecker> CheckerList = new List<TaskChecker>();

        /// <summary>
        /// Children are enabled before the base runs, so they are active by the time the combo
        /// itself is enabled.
        /// </summary>
        protected override void OnEnable()
        {
            //启用所有
            foreach (var checker in CheckerList)
            {
                checker.Enabled = true;
            }

            base.OnEnable();
        }

        protected override void OnDisable()
        {
            //停止所有
            foreach (var checker in CheckerList)
            {
                checker.Enabled = false;
            }

            base.OnDisable();
        }

        /// <summary>
        /// Add subscribes the combo to the child's complete and fail events; a checker put straight
        /// into CheckerList is never hooked up and does not trigger Check.
        /// </summary>
        public void Add(TaskChecker checker)
        {
            CheckerList.Add(checker);
            checker.OnTaskComplete += () => Check();
            checker.OnTaskFail += () => Check();
        }
    }
}
