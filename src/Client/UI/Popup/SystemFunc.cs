/*
 * Builds one unlockable system function from a database row. The row's two requirement columns
 * become child checkers inside an OR combo checker, and the function counts as unlocked once that
 * combo completes. After construction, Init resolves the prerequisite function by name through
 * Client.FuncMgr, so the lookup has to be able to find it. When the prerequisite completes and is
 * unlocked, this function's checker is enabled. On completion, OnUnlocked is called first, and
 * then, if notification is set, a new-function-unlocked event carrying this instance is sent.
 */
using System;
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 系统功能配置
    /// </summary>
    public class SystemFunc
    {
        /// <summary>
        /// 功能名称
        /// </summary>     
        public string FuncName;

        /// <summary>
        /// 显示名称
        /// </summary>
        public string DisplayName;

        /// <summary>
        /// Icon
        /// </summary>
        public SpriteData Icon;

        /// <summary>
        /// 是否解锁时提示有新功能解锁
        /// </summary>
        public bool IsNortify;

        /// <summary>
        /// 需要解锁的功能名称
        /// </summary>
        public string RequireFuncName;

        /// <summary>
        /// 需要解锁的功能
        /// </summary>
        public SystemFunc RequireFunc;

        /// <summary>
        /// 任务检测器
        /// </summary>
        public ComboChecker Checker;

        /// <summary>
        /// 解锁回调
        /// </summary>
        public Action OnUnlocked;

        /// <summary>
        /// 描述
        /// </summary>
        public string Description;

        public SystemFunc(SqliteDataReader reader)
        {
            FuncName = (string)reader.GetValue("FuncName");
            DisplayName = (string)reader.GetValue("DisplayName");
            Icon = Client.Icon[reader.GetNullable<int>("Icon")];
            IsNortify = (bool)reader.GetValue("IsNortify");
            // A null value means there is no prerequisite, and Init then leaves RequireFunc null.
            RequireFuncName = reader.GetNullableString("RequireFunc");

            //任务检测器
            Checker = TaskChecker.CreateChecker<ComboOrChecker>(string.Empty, 
                1, new NormalTaskStat());

            // Both slots are always filled, and a missing type gets the default checker, so
            // CheckerList always holds exactly two entries in column order.
            for (int i = 1; i <= 2; i++)
            {
                var type = reader.GetNullableString("RequireType_" + i);
                TaskChecker taskChecker;
                if (type != null)
                {
                    // Parameter and goal are read only when the slot has a type; these columns are
                    // cast without null checks.
                    var param = (string)reader.GetValue("RequireParam_" + i);
                    var goal = (int)reader.GetValue("RequireGoal_" + i);
                    taskChecker = TaskChecker.CreateChecker(type, param, goal, new NormalTaskStat());
                }
                else
                {
                    taskChecker = TaskChecker.CreateDefaultChecker();
                }

                Checker.Add(taskChecker);
            }
            // Subscribed after the children are added, so completion of the combo leads to
            // _OnCheckerComplete.
            Checker.OnTaskComplete += _OnCheckerComplete;

            Description = (string)reader.GetValue("Description");
        }

        public bool Unlocked => Checker.Completed;

        public bool IsCashConsumeFunc
        {
            get
            {
                // Scans the child checkers, so a cash-consumption requirement in either slot marks
                // the function as cash-gated.
                foreach (var checker in Checker.CheckerList)
                {
                    if (checker is CashConsumeChecker)
                        return true;
                }
                return false;
            }
        }

        public int NeedCashConsume
        {
            get
            {
                // Returns the goal of the first cash-consumption child, or 0 when there is none.
                foreach (var checker in Checker.CheckerList)
                {
                    var cashChecker = checker as CashConsumeChecker;
                    if (cashChecker != null)
                        return cashChecker.TaskGoal;
                }

                return 0;
            }
        }

        public bool IsVIPFunc
        {
            get
            {
                // Same scan as the cash check, but for VIP-level requirement checkers.
                foreach (var checker in Checker.CheckerList)
                {
                    if (checker is VIPLevelChecker)
                        return true;
                }
                return false;
            }
        }

        public int TargetVIP
        {
            get
            {
                // Returns the goal of the first VIP-level child as the required VIP level, or 0
                // when there is none.
                foreach (var checker in Checker.CheckerList)
                {
                    var vipChecker = checker as VIPLevelChecker;
                    if (vipChecker != null)
                        return vipChecker.TaskGoal;
                }

                return 0;
            }
        }

        public void Init()
        {
            // Unhooks any prerequisite from an earlier call, so calling Init again does not
            // subscribe twice or keep listening to a stale function.
            if (RequireFunc != null)
            {
                RequireFunc.Checker.OnTaskComplete -= _OnRequireFuncCompleted;
                RequireFunc = null;
            }

            if (RequireFuncName != null)
            {
                // If the name cannot be resolved, RequireFunc stays null and nothing is
                // subscribed.
                RequireFunc = Client.FuncMgr.GetFunc(RequireFuncName);
            }

            if (RequireFunc != null)
            {
                RequireFunc.Checker.OnTaskComplete += _OnRequireFuncCompleted;
            }
        }

        private void _OnRequireFuncCompleted()
        {
            // Re-checks Unlocked when the event fires. This is the only place in this class that
            // enables Checker.
            if(RequireFunc != null && RequireFunc.Unlocked)
                Checker.Enabled = true;
        }

        private void _OnCheckerComplete()
        {
            // The callback runs before any notification, and it is skipped when nothing is
            // assigned.
            if(OnUnlocked != null)
                OnUnlocked();

            //是否需要提示
            if(IsNortify)
                Client.EventMgr.SendEvent(EventEnum.System_NewFuncUnlocked, this);
        }
    }
}
