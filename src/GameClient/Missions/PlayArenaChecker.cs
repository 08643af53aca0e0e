/*
 * Counts finished arena matches in the PlayArena stat and hides the task until the arena feature
 * is unlocked.
 */
namespace GameClient
{
    public class PlayArenaChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums
        {
            get
            {
                return new EventEnum[]{EventEnum.Game_Arena_End };
            }
        }

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("PlayArena");
            }
        }

        public override bool IsShow(TaskInfo taskInfo)
        {
            // Both the base visibility rule and the arena unlock must hold.
            return base.IsShow(taskInfo) && Client.Arena.GetFunc().Unlocked;
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Every arena end event counts, because no arguments are read.
            SetStat("PlayArena",TaskProgress + 1);
            base.OnEvent(eventType, args);
        }
    }
}
