/*
 * Holds per-level guild configuration read from one SQLite row, and turns guild log entries
 * received as JSON into coloured Chinese sentences. GuildLevelData pulls experience, member limit,
 * up to three daily rewards and two donation options from fixed column names. GuildLog keeps the
 * JObject it was given and reads each field from it on every access rather than caching it.
 * GetDescription picks a sentence template by log type and fills it with coloured executor,
 * player, duty, exp or level values, all wrapped by AddColor.
 */
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;
using Mono.Data.Sqlite;
using XPlugin.Security;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class GuildLevelData
    {
        public cint Exp;
        public cint MemberLimit;
        /// <summary>
        /// Holds up to three entries, one for each non-null Reward_ID_n column in column order, and
        /// stays empty when all three are null.
        /// </summary>
        public List<ItemInfo> DailyReward = new List<ItemInfo>();
        /// <summary>
        /// Keyed 1 and 2, with one entry for each donation option built in the loop below.
        /// </summary>
        public Dictionary<int, GuildDonate> GuildDonates = new Dictionary<int, GuildDonate>();

        public GuildLevelData(SqliteDataReader reader)
        {
            Exp = reader.GetValue<int>("Exp");
            MemberLimit = reader.GetValue<int>("MemberLimit");
            //每日奖励
            int? id = reader.GetNullable<int>("Reward_ID_1");
            // A null reward id skips that slot entirely, and its amount column is then not read.
            if (id != null)
                DailyReward.Add(new ItemInfo(id.Value, reader.GetValue<int>("Reward_Amount_1")));
            id = reader.GetNullable<int>("Reward_ID_2");
            if (id != null)
                DailyReward.Add(new ItemInfo(id.Value, reader.GetValue<int>("Reward_Amount_2")));
            id = reader.GetNullable<int>("Reward_ID_3");
            if (id != null)
                DailyReward.Add(new ItemInfo(id.Value, reader.GetValue<int>("Reward_Amount_3")));
            //捐献
            for (int i = 0; i < 2; i++)
            {
                // The loop runs for i = 0 and 1. Column names use i + 1, so i = 0 reads
                // Currency1_ID and Currency1_Amount, and i = 1 reads Currency2_ID and
                // Currency2_Amount.
                List<ItemInfo> reward = new List<ItemInfo>();
                ItemInfo currencyReward = null;
                int? currencyId = reader.GetNullable<int>("Currency" + (i + 1) + "_ID");
                int? currencyAmount = reader.GetValue<int>("Currency" + (i + 1) + "_Amount");
                // Without a currency id, currencyReward stays null, and the GuildDonate is still
                // added with that null.
                if (currencyId != null)
                    currencyReward = new ItemInfo(currencyId.Value, currencyAmount.Value);
                // The id column is the same for both options while the amount column varies with
                // i. For i = 1 this pair reads PrayReward1_ID and PrayReward12_Amount.
                int? rewardId = reader.GetNullable<int>("PrayReward1_ID");
                int? rewardAmount = reader.GetValue<int>("PrayReward1" + (i + 1) + "_Amount");
                if (rewardId != null)
                    reward.Add(new ItemInfo(rewardId.Value, rewardAmount.Value));
                rewardId = reader.GetNullable<int>("PrayReward2_ID");
                rewardAmount = reader.GetValue<int>("PrayReward2" + (i + 1) + "_Amount");
                if (rewardId != null)
                    reward.Add(new ItemInfo(rewardId.Value, rewardAmount.Value));
                // Dictionary.Add throws on a duplicate key, but keys 1 and 2 are each used once on
                // a fresh instance.
                GuildDonates.Add(i + 1, new GuildDonate(currencyReward, reward));
            }
        }
    }

    /// <summary>
    /// These values are fixed integers, and Unknown (0) is the default GuildLog.Type passes when
    /// reading the Type field.
    /// </summary>
    public enum GuildLogType
    {
        Unknown = 0,
        Create = 1,
        ChangeNotice = 2,
        ChangeSetting = 3,
        MemberEnter = 4,
        AcceptMember = 5,
        DutyChange = 6,
        MemberLeave = 7,
        KickoutMember = 8,
        ChangeMaster = 9,
        GetReward = 10,
        AddExp = 11,
        LevelUp = 12,
        ApplyMaster = 13,
        EnterGuildCamp = 14,//参与副本
        OpenGuildCamp = 15,//开启副本
    }

    public class GuildLog
    {
        protected JObject json;

        public GuildLog(JObject json)
        {
            // A null argument is replaced with an empty object, so the getters below can still
            // index json.
            this.json = json ?? new JObject();
        }

        public GuildLogType Type { get { return json["Type"].OptEnum<GuildLogType>(GuildLogType.Unknown); } }
        public long Time { get { return json["Time"].OptLong(0); } }

        /// <summary>
        /// Chooses one sentence by Type, and Unknown or any unlisted value returns an empty string.
        /// Every placeholder gets the same color. For example, an AddExp entry becomes the coloured
        /// executor name, the contribution text, then the coloured exp number.
        /// </summary>
        public string GetDescription(string color)
        {
            switch (Type)
            {
                case GuildLogType.Create: return Executor(color) + " 创建了公会。";
                case GuildLogType.ChangeNotice: return Executor(color) + " 更改了公告。";
                case GuildLogType.ChangeSetting: return Executor(color) + " 修改了设置。";
                case GuildLogType.MemberEnter: return Executor(color) + " 加入了本公会，成为了我们的小伙伴。";
                case GuildLogType.AcceptMember: return Executor(color) + " 同意了 " + Player(color) + " 的入会申请。";
                // The affected player comes first and the executor second. When the duty is not
                // one of the four handled titles, Duty returns an empty string and the sentence
                // ends with no title.
                case GuildLogType.DutyChange: return Player(color) + " 的职位被 " + Executor(color) + " 调整为：" + Duty(color) + "。";
                case GuildLogType.MemberLeave: return Executor(color) + " 离开了公会，太遗憾了！";
                case GuildLogType.KickoutMember: return Executor(color) + " 将 " + Player(color) + " 踢出了公会。";
                case GuildLogType.ChangeMaster: return Executor(color) + " 将会长转交给了 " + Player(color) + " 。";
                case GuildLogType.GetReward: return Executor(color) + " 领取了公会俸禄。";
                case GuildLogType.AddExp: return Executor(color) + " 为公会贡献了 " + Exp(color) + " 点声望。";
                case GuildLogType.LevelUp: return "太好了！我们的公会等级已经提升到 " + Level(color) + " 级！";
                case GuildLogType.ApplyMaster: return Executor(color) + " 代替 " + Player(color) + " 成为了会长";
                case GuildLogType.EnterGuildCamp: return Executor(color) + " 参与了公会副本战斗";
                case GuildLogType.OpenGuildCamp: return Executor(color) + " 开启了公会副本";
                default: return string.Empty;
            }
        }

        protected string Executor(string color)
        {
            return AddColor(json["Executor"].OptString(), color);
        }

        protected string Player(string color)
        {
            return AddColor(json["Player"].OptString(), color);
        }

        protected string Duty(string color)
        {
            // Maps the duty to its display title. None or any other value gives a plain empty
            // string with no colour tags.
            switch (json["Duty"].OptEnum<GuildDuty>(GuildDuty.None))
            {
                case GuildDuty.Master: return AddColor("会长", color);
                case GuildDuty.TempMaster: return AddColor("代理会长", color);
                case GuildDuty.Elder: return AddColor("长老", color);
                case GuildDuty.Member: return AddColor("成员", color);
                default: return string.Empty;
            }
        }

        protected string Exp(string color)
        {
            // The int is boxed into object, so AddColor's null and empty-string checks never
            // match, and a value of 0 is still wrapped and shown.
            return AddColor(json["Exp"].OptInt(0), color);
        }

        protected string Level(string color)
        {
            return AddColor(json["Level"].OptInt(0), color);
        }

        /// <summary>
        /// Builds bold and colour tags with color inserted right after [c] and no separator. With
        /// color "X" and value 5 the result is [b][c]X5[-][/c][/b]. A null or empty-string value
        /// yields an empty string with no tags.
        /// </summary>
        protected string AddColor(object value, string color)
        {
            if (value == null)
                return string.Empty;
            if (value is string && string.IsNullOrEmpty(value as string))
                return string.Empty;
            return "[b][c]" + color + value + "[-][/c][/b]";
        }
    }
}
