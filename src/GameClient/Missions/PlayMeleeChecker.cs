/*
 * Counts melee matches that end in the PlayMelee stat and hides the task until melee is unlocked.
 */
namespace GameClient
{
    public class PlayMeleeChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums
        {
            get
            {
                return new EventEnum[]{ EventEnum.Game_Melee_End };
            }
        }

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("PlayMelee");
            }
        }
        public override bool IsShow(TaskInfo taskInfo)
        {
            // Both the base visibility rule and the melee unlock must hold.
            return base.IsShow(taskInfo) && Client.Melee.GetFunc().Unlocked;
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Each end event adds one without reading its arguments.
            SetStat("PlayMelee",TaskProgress + 1);
            base.OnEvent(eventType, args);
        }
    }
}
