/*
 * Counts guild boss fights in the PlayGuildBoss stat, adding one when a fight starts rather than
 * when it ends.
 */
namespace GameClient
{
    public class PlayGuildBossChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums
        {
            get
            {
                return new EventEnum[]{ EventEnum.Game_GuildBoss_Start };
            }
        }

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("PlayGuildBoss");
            }
        }
        public override bool IsShow(TaskInfo taskInfo)
        {
            // The task stays hidden until the guild boss function is unlocked, in addition to the
            // base rule.
            return base.IsShow(taskInfo) && Client.GuildBoss.GetFunc().Unlocked;
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Every start event counts, and its arguments are not read.
            SetStat("PlayGuildBoss",TaskProgress + 1);
            base.OnEvent(eventType, args);
        }
    }
}
