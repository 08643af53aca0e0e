/*
 * Tracks whether the player has liked the fan page. InitInfo loads the flag and link and lights
 * the NotifyMark while the page is unliked. GoLike opens the link and, if the page is still
 * unliked, reports the like to the server.
 */
using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 点赞信息：点赞粉丝主页（首次点赞奖励由邮件发放）
    /// </summary>
    public class SocialLikeInfo
    {
        public NotifyMark NotifyMark = new NotifyMark();
        /// <summary>
        /// 是否已点赞
        /// </summary>
        public bool IsLike;
        /// <summary>
        /// 粉丝主页地址
        /// </summary>
        public string LikeURL;

        public SocialLikeInfo()
        {
            NotifyMark.SetParentNotify(Client.Social.NotifyMark);
        }

        public void InitInfo(JObject json)
        {
            IsLike = json["IsLike"].OptBool(false);
            LikeURL = json["LikeURL"].OptString(string.Empty);
            NotifyMark.ChangeNotify(!IsLike);
        }

        /// <summary>
        /// 打开粉丝主页，未点赞时通知服务器
        /// </summary>
        public void GoLike()
        {
            // The page opens even when the like was already recorded.
            Application.OpenURL(LikeURL);
            if (IsLike)
            {
                return;
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Social",
                A = "Like",
                CallBack = (pack) =>
                {
                    // On failure IsLike stays false and the mark stays lit, so a later GoLike
                    // sends the request again.
                    if (pack.Success)
                    {
                        IsLike = true;
                        NotifyMark.ChangeNotify(false);
                    }
                }
            });
        }
    }
}
