/*
 * Builds a carnival task on the base task, then sets its ids on its stat, which must be a
 * CarnivalTaskInfoStat.
 */
namespace GameClient
{
    public partial class CarnivalTaskInfo
    {
        public CarnivalTaskInfo(ActivityInfo activity, TaskData data, int carnivalActivityID, int day, int activityID, int taskID)
            : base(activity, data)
        {
            (TaskChecker.TaskStat as CarnivalTaskInfoStat).InitInfo(carnivalActivityID, day, activityID, taskID);
        }
    }
}
