/*
 * Builds a limited-hero event from one server JSON object. ID, and each reward's ID and Score, are
 * read with AsInt. The other scalar fields fall back to 0 or an empty string when absent.
 * RankReward becomes a list of two-string rows. Rewards becomes LimitHrRewardItem entries, each
 * holding its own ItemInfo list. ScoreRank is always created empty here.
 */
using System.Collections.Generic;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 限时英雄活动（服务器下发）：{ID, Version, ShowTimeBegin, ShowTimeEnd, StartTime, EndTime, OnceCost, TenCost,
    /// TenCostTip, PictureURL, RankReward: [[名次说明, 奖励说明], ...],
    /// Rewards: [{ID, Score, Sprite, Items: [[道具ID, 数量], ...], State}, ...]}
    /// </summary>
    public partial class LimitHeroInfo
    {
        public LimitHeroInfo(JObject json)
        {
            ID = json["ID"].AsInt();
            Version = json["Version"].OptInt(0);
            ShowTimeBegin = json["ShowTimeBegin"].OptLong(0);
            ShowTimeEnd = json["ShowTimeEnd"].OptLong(0);
            StartTime = json["StartTime"].OptLong(0);
            EndTime = json["EndTime"].OptLong(0);
            OnceCost = json["OnceCost"].OptInt(0);
            TenCost = json["TenCost"].OptInt(0);
            TenCostTip = json["TenCostTip"].OptString(string.Empty);
            PictureURL = json["PictureURL"].OptString(string.Empty);

            RankItems = new List<string[]>();
            foreach (JToken item in json["RankReward"].OptArray())
            {
                // Each row keeps entries 0 and 1 as strings (rank text, reward text); any further
                // entries are ignored.
                RankItems.Add(new string[] { item[0].AsString(), item[1].AsString() });
            }

            rewardItems = new List<LimitHrRewardItem>();
            foreach (JToken token in json["Rewards"].OptArray())
            {
                JObject reward = token.AsObject();
                List<ItemInfo> items = new List<ItemInfo>();
                // Each entry is an [item ID, count] pair, read as ints.
                foreach (JToken item in reward["Items"].OptArray())
                {
                    items.Add(new ItemInfo(item[0].AsInt(), item[1].AsInt()));
                }
                // Sprite and State default to 0 when missing; ID and Score use AsInt.
                rewardItems.Add(new LimitHrRewardItem(reward["ID"].AsInt(), reward["Score"].AsInt(), reward["Sprite"].OptInt(0), items, reward["State"].OptInt(0)));
            }

            ScoreRank = new List<string[]>();
        }
    }
}
