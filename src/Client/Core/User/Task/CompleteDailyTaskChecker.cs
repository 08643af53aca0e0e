/*
 * Counts claimed daily-task rewards in the stored "CompleteDailyTask" stat.
 */
namespace GameClient
{
    /// <summary>
    /// 完成日常任务检测
    /// </summary>
    public class CompleteDailyTaskChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums => new EventEnum[]
        {
            EventEnum.Task_GetDailyTaskReward
        };

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("CompleteDailyTask");
            }
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Adds the amount in the second event argument, not a fixed one per event.
            SetStat("CompleteDailyTask", TaskProgress + (int)args[1]);
            base.OnEvent(eventType, args);
        }
    }
}
