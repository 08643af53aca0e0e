/*
 * Share entry whose NotifyMark is linked under Client.Social's mark on construction.
 */
namespace GameClient
{
    /// <summary>
    /// 分享信息（分享奖励由邮件发放）
    /// </summary>
    public class SocialShareInfo
    {
        public NotifyMark NotifyMark = new NotifyMark();

        public SocialShareInfo()
        {
            NotifyMark.SetParentNotify(Client.Social.NotifyMark);
        }
    }
}
