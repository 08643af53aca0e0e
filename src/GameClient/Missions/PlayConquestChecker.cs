/*
 * Counts conquest battles that end in the PlayConquest stat and shows the task only once conquest
 * is unlocked.
 */
namespace GameClient
{
    public class PlayConquestChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums
        {
            get
            {
                return new EventEnum[]{ EventEnum.Game_Conquest_End };
            }
        }

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("PlayConquest");
            }
        }

        public override bool IsShow(TaskInfo taskInfo)
        {
            // base.IsShow is evaluated first, and the unlock check runs only if it passes.
            return base.IsShow(taskInfo) && Client.Conquest.GetFunc().Unlocked;
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Each end event adds one, and no arguments are checked.
            SetStat("PlayConquest",TaskProgress + 1);
            base.OnEvent(eventType, args);
        }
    }
}
