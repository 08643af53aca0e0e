/*
 * Holds the invite count read from JSON, defaulting to 0. Its NotifyMark is linked under
 * Client.Social's mark at construction, so Client.Social must exist first.
 */
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 邀请信息：已邀请的人数（达到人数的奖励由邮件发放）
    /// </summary>
    public class SocialInviteInfo
    {
        public NotifyMark NotifyMark = new NotifyMark();
        /// <summary>
        /// 已邀请人数
        /// </summary>
        public int InviteCount;

        public SocialInviteInfo()
        {
            NotifyMark.SetParentNotify(Client.Social.NotifyMark);
        }

        public void InitInfo(JObject json)
        {
            InviteCount = json["InviteCount"].OptInt(0);
        }
    }
}
