/*
 * Runs the social feature: likes, shares and invites. InitInfo creates fresh runtime objects for
 * likes, shares and invites. InitData fills three reward configurations from the database: like
 * rewards as a flat item list, share rewards keyed by player level, and invite reward rows.
 * GetState fetches the server state and hands the same JSON object to both the like and the invite
 * info.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 社交类
    /// </summary>
    public class ModSocial : ClientModule
    {
        /// <summary>
        /// 通知
        /// </summary>
        public NotifyMark NotifyMark = new NotifyMark();
        /// <summary>
        /// 点赞信息
        /// </summary>
        public SocialLikeInfo LikeInfo;
        /// <summary>
        /// 分享信息
        /// </summary>
        public SocialShareInfo ShareInfo;
        /// <summary>
        /// 邀请信息
        /// </summary>
        public SocialInviteInfo InviteInfo;
        /// <summary>
        /// 点赞奖励配置
        /// </summary>
        public List<ItemInfo> LikeRewardList = new List<ItemInfo>();
        /// <summary>
        /// 玩家等级-分享奖励列表配置
        /// </summary>
        public Dictionary<int, List<ItemInfo>> ShareRewardList = new Dictionary<int, List<ItemInfo>>();
        /// <summary>
        /// 邀请奖励配置
        /// </summary>
        public List<SocialInviteRewardData> InviteRewardList = new List<SocialInviteRewardData>();

        /// <summary>
        /// 功能
        /// </summary>
        public SystemFunc GetFunc()
        {
            return Client.FuncMgr.GetFunc("Social");
        }

        /// <summary>
        /// 状态
        /// </summary>
        public void GetState(System.Action<bool> onDone = null)
        {
            // Needs InitInfo to have run first, since the callback writes into LikeInfo and
            // InviteInfo. ShareInfo is not refreshed here.
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Social",
                A = "GetState",
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        var json = pack.Msg[0].AsObject();
                        this.LikeInfo.InitInfo(json);
                        this.InviteInfo.InitInfo(json);
                    }
                }
            });
        }

        public override void InitInfo(JObject json)
        {
            // Each call replaces the previous instances with new, empty ones.
            this.LikeInfo = new SocialLikeInfo();
            this.ShareInfo = new SocialShareInfo();
            this.InviteInfo = new SocialInviteInfo();
        }

        public override void ResetInfo()
        {
            // Only the notify mark is reset; the info objects stay until the next InitInfo.
            this.NotifyMark.Reset();
        }

        public override void InitData(DbAccess db)
        {
            var reader = db.ReadFullTable("SocialReward");
            while (reader.Read())
            {
                // Each row of SocialReward becomes one like-reward item.
                var data = new ItemInfo((int)reader.GetValue("ItemID"), (int)reader.GetValue("Amount"));
                this.LikeRewardList.Add(data);
            }
            
            reader = db.ReadFullTable("SocialShareReward");
            while (reader.Read())
            {
                // The ID column serves as the player-level key; a duplicate ID makes Add throw.
                var lv = (int)reader.GetValue("ID");
                var items = new List<ItemInfo>();
                // Checks five numbered slots. A slot whose item ID is null is skipped, and its
                // amount is not read. A row with only Item1 and Item2 set gives two items.
                for (var i = 1; i <= 5; ++i)
                {
                    var itemID = reader.GetNullable<int>(string.Format("Item{0}_ID", i));
                    if (itemID.HasValue)
                    {
                        var item = new ItemInfo(itemID.Value, (int)reader.GetValue(string.Format("Item{0}_Amount", i)));
                        items.Add(item);
                    }
                }
                this.ShareRewardList.Add(lv, items);
            }

            reader = db.ReadFullTable("SocialInviteReward");
            while (reader.Read())
            {
                var data = new SocialInviteRewardData(reader);
                this.InviteRewardList.Add(data);
            }
        }

        public override void ResetData()
        {
            // Clears the share and invite configurations so that InitData can refill them.
            this.ShareRewardList.Clear();
            this.InviteRewardList.Clear();
        }
    }
}
