/*
 * Counts wins on elite campaigns only. It shares the campaign-win event with the other campaign
 * checkers but filters by campaign type.
 */
namespace GameClient
{
    public class PlayEliteChecker : TaskChecker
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
                return GetStat<int>("PlayElite");
            }
        }

        public override bool IsShow(TaskInfo taskInfo)
        {
            // Visibility also requires the elite campaign function to be unlocked.
            return base.IsShow(taskInfo) && Client.Campaign.GetFunc(CampaignType.Elite).Unlocked;
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            if (args.Length >= 1)
            {
                // args[0] is the campaign id. CampaignType is nullable, and a null type fails the
                // Elite comparison, so that win is ignored.
                CampaignType? type = Client.Campaign[(int)args[0]].Data.CampaignType;
                if (type == CampaignType.Elite)
                {
                    SetStat("PlayElite",TaskProgress + 1);
                    // base.OnEvent runs only when the stat has actually changed.
                    base.OnEvent(eventType, args);
                }
            }
        }
    }
}
