/*
 * Counts campaign wins of any campaign type in the PlayCampaign stat, one per win event.
 */
namespace GameClient
{
    public class PlayCampaignChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums
        {
            get
            {
                return new EventEnum[]{ EventEnum.Game_Campaign_Win };
            }
        }

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("PlayCampaign");
            }
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Arguments are ignored, so the elite and Team campaign wins that other checkers
            // filter for are counted here too.
            SetStat("PlayCampaign",TaskProgress + 1);
            base.OnEvent(eventType, args);
        }
    }
}
