/*
 * Static accessor returning the ModCampaign instance resolved through GetModule.
 */
namespace GameClient
{
    public partial class Client
    {
        public static ModCampaign Campaign
        {
            get { return GetModule<ModCampaign>(); }
        }
    }
}
