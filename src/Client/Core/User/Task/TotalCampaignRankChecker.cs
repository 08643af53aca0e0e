/*
 * Tracks the campaign's total star count and rechecks it after each campaign win.
 */
namespace GameClient
{
    /// <summary>
    /// 战役总星数检测
    /// </summary>
    public class TotalCampaignRankChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums => new EventEnum[]
        {
            EventEnum.Game_Campaign_Win,
        };

        public override int TaskProgress
        {
            get
            {
                return Client.Campaign.TotalRank;
            }
        }

        public override string ProgressStr
        {
            get
            {
                // Unlike the base, the value is not capped: 40 stars against a goal of 30 shows
                // "40/30".
                return TaskProgress + "/" + goal;
            }
        }
    }
}
