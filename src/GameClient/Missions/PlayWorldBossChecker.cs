/*
 * Counts entries into world boss fights in the PlayWorldBoss stat and shows the task only once the
 * world boss is unlocked.
 */
namespace GameClient
{
    public class PlayWorldBossChecker : TaskChecker
    {
        private string strParam;

        protected override EventEnum[] EventEnums
        {
            get
            {
                return new EventEnum[]{ EventEnum.Game_WorldBoss_Enter };
            }
        }

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("PlayWorldBoss");
            }
        }

        public override bool IsShow(TaskInfo taskInfo)
        {
            // Both the base visibility rule and the world boss unlock must hold.
            return base.IsShow(taskInfo) && Client.WorldBoss.GetFunc().Unlocked;
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Each enter event adds one, and its arguments are not read.
            SetStat("PlayWorldBoss",TaskProgress + 1);
            base.OnEvent(eventType, args);
        }
    }
}
