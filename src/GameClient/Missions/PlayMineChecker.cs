/*
 * Counts mine runs in the PlayMine stat, adding one when a run starts, and hides the task until
 * the mine is unlocked.
 */
namespace GameClient
{
    public class PlayMineChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums
        {
            get
            {
                return new EventEnum[]{ EventEnum.Game_Mine_Start };
            }
        }

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("PlayMine");
            }
        }

        public override bool IsShow(TaskInfo taskInfo)
        {
            // Both the base visibility rule and the mine unlock must hold.
            return base.IsShow(taskInfo) && Client.Mine.GetFunc().Unlocked;
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Every start event counts, because no arguments are read.
            SetStat("PlayMine",TaskProgress + 1);
            base.OnEvent(eventType, args);
        }
    }
}
