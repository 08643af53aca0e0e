/*
 * Writes the invite count into one label and, into the other, one line per tier of
 * Client.Social.InviteRewardList with its count and reward, marking green each tier the count has
 * reached: with 3 invites, tiers of 1, 3 and 5 mark the first two.
 */
using System.Text;
using GameClient;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 社交界面的邀请页：已邀请人数和各档邀请奖励
    /// </summary>
    public class SocialInvitePage : MonoBehaviour
    {
        public UILabel labCount;
        public UILabel labRewards;

        public void SetData(SocialInviteInfo info)
        {
            labCount.text = "已成功邀请" + info.InviteCount + "人";
            StringBuilder sb = new StringBuilder();
            foreach (var reward in Client.Social.InviteRewardList)
            {
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                sb.Append("邀请" + reward.Count + "人：" + reward.Item.Data.Name + "x" + reward.Item.Amount);
                if (info.InviteCount >= reward.Count)
                {
                    sb.Append(UIData.ColorText("（已达成）", "[00ff00]"));
                }
            }
            labRewards.text = sb.ToString();
        }
    }
}
