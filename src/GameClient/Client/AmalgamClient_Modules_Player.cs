/*
 * Keeps the player's level and VIP tables, the current player's state, and the data types built on
 * them. ModPlayer and ModVIP fill sorted tables keyed by level from the "Player" and "VIP" SQLite
 * tables in InitData and empty them in ResetData. PlayerLevel and VIPLevel look up their
 * thresholds in those tables through Client.Player and Client.VIP, so the tables must be loaded
 * before any level is queried. PlayerInfo reads a player's profile from JSON and writes it back.
 * SpecialCard counts the days left until a deadline, and Stamina adds purchase rules and sends the
 * purchase request through WsClient.
 */
namespace GameClient
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using UnityEngine;
    using XPlugin.Common;
    using XPlugin.Data;
    using XPlugin.Data.Json;
    using XPlugin.Data.SQLite;
    using XPlugin.Extensions;
    using XPlugin.Security;
    using XPlugin.Security.AntiCheatValue;
    public class ModPlayer : ClientModule
    {
        /// <summary>
        /// Current player's state, filled by InitInfo and replaced with a blank instance by
        /// ResetInfo.
        /// </summary>
        public MeInfo Me;
        /// <summary>
        /// Player level rows keyed by level; SortedList keeps them in ascending level order.
        /// </summary>
        public SortedList<int, PlayerLevelData> Levels;
        [XLua.GenPath("_c.Hotfix_path")]
        public ModPlayer()
        {
            Me = new MeInfo();
            Levels = new SortedList<int, PlayerLevelData>();
        }
        /// <summary>
        /// Counts rows rather than reading the highest key, so it equals the top level only when
        /// rows are numbered 1..N without gaps; for example, rows for levels 1 to 60 give 60.
        /// </summary>
        public int MaxLevel { [XLua.GenPath("Hotfix_path")] get { return Levels.Count; } }
        [XLua.GenPath("Hotfix_path")]
        public List<SpriteData> GetAvailableAvatars()
        {
            List<SpriteData> retList = new List<SpriteData>();
            // Avatar choices come from the heroes' icons; heroes whose icon content is missing or
            // not valid are skipped.
            List<HeroData> list = Client.Hero.GetAllHeros(0, false);
            foreach (var hero in list)
            {
                if (hero.Icon.Content != null && hero.Icon.Content.IsValid)
                {
                    retList.Add(hero.Icon.Content);
                }

            }
            // Several heroes can share one icon, so duplicates are removed here using SpriteData's
            // equality.
            retList = retList.Distinct().ToList();
            return retList;
        }
        [XLua.GenPath("Hotfix_path")]
        public override void InitData(DbAccess db)
        {
            var reader = db.ReadFullTable("Player");
            while (reader.Read())
            {
                int level = (int)reader.GetValue("Level");
                // SortedList.Add throws if two rows carry the same Level.
                Levels.Add(level, new PlayerLevelData(reader));
            }
        }

        [XLua.GenPath("Hotfix_path")]
        public override void ResetData()
        {
            Levels.Clear();
        }

        [XLua.GenPath("Hotfix_path")]
        public override void InitInfo(JObject json)
        {
            // Expects the payload to contain a "Player" object; the whole payload also goes to
            // InitOther for data stored outside it.
            Me.InitInfo(json["Player"].AsObject());
            Me.InitOther(json);
        }

        [XLua.GenPath("Hotfix_path")]
        public override void ResetInfo()
        {
            // Any code still holding the old MeInfo reference keeps the old object.
            Me = new MeInfo();
        }
    }

}
namespace GameClient
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using UnityEngine;
    using XPlugin.Common;
    using XPlugin.Data;
    using XPlugin.Data.Json;
    using XPlugin.Data.SQLite;
    using XPlugin.Extensions;
    using XPlugin.Security;
    using XPlugin.Security.AntiCheatValue;
    public class ModVIP : ClientModule
    {
        public SortedList<int, VIPLevelData> VIPList;
        [XLua.GenPath("_c.Hotfix_path")]
        public ModVIP()
        {
            VIPList = new SortedList<int, VIPLevelData>();
        }
        /// <summary>
        /// VIP levels start at 0 (see VIPLevel.MinLevel), so the count is one more than the top
        /// level; rows for VIP 0 to 15 give 16 entries and a MaxLevel of 15.
        /// </summary>
        public int MaxLevel { [XLua.GenPath("Hotfix_path")] get { return VIPList.Count - 1; } }
        [XLua.GenPath("Hotfix_path")]
        public override void InitData(DbAccess db)
        {
            var reader = db.ReadFullTable("VIP");
            while (reader.Read())
            {
                // As with player levels, a duplicate VipLevel makes Add throw.
                int level = (int)reader.GetValue("VipLevel");
                VIPLevelData data = new VIPLevelData(reader);
                VIPList.Add(level, data);
            }
        }

        [XLua.GenPath("Hotfix_path")]
        public override void ResetData()
        {
            VIPList.Clear();
        }
    }

}
namespace GameClient
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using Mono.Data.Sqlite;
    using UnityEngine;
    using XPlugin.Common;
    using XPlugin.Data;
    using XPlugin.Data.Json;
    using XPlugin.Data.SQLite;
    using XPlugin.Extensions;
    using XPlugin.Security;
    using XPlugin.Security.AntiCheatValue;
    public class PlayerInfo
    {
        public string PlayerID;
        public CommonIcon Avatar;
        public string Nickname;
        public PlayerLevel Level;
        public VIPLevel VIPLevel;
        public GuildInfo Guild;
        public long CreateAt;
        public ArtifactInfo Artifact;
        public cint CashConsume;
        //是否机器人
        public bool isRobot;
        [XLua.GenPath("_c.Hotfix_path")]
        public PlayerInfo() { }
        /// <summary>
        /// Returns -1 when no icon content is set; the setter resolves the ID through Client.Icon
        /// and needs Avatar to be non-null.
        /// </summary>
        public Int32 AvatarID { [XLua.GenPath("Hotfix_path")] get { if (Avatar.Content != null) return Avatar.Content.ID; return -1; } [XLua.GenPath("Hotfix_path")] set { Avatar.Content = Client.Icon[value]; } }
        /// <summary>
        /// Same as AvatarID, but for the avatar frame.
        /// </summary>
        public Int32 FrameID { [XLua.GenPath("Hotfix_path")] get { if (Avatar.Frame != null) return Avatar.Frame.ID; return -1; } [XLua.GenPath("Hotfix_path")] set { Avatar.Frame = Client.Icon[value]; } }
        /// <summary>
        /// Heroes may reach the player's level, but never less than 10; player level 7 gives 10,
        /// and level 25 gives 25.
        /// </summary>
        public Int32 MaxHeroLevel { [XLua.GenPath("Hotfix_path")] get { return (int)Level > 10 ? (int)Level : 10; } }
        public Boolean IsMe { [XLua.GenPath("Hotfix_path")] get { return PlayerID == Client.Me.PlayerID; } }
        /// <summary>
        /// Counts as a friend when the friend lookup returns an entry for this ID.
        /// </summary>
        public Boolean IsMyFriend { [XLua.GenPath("Hotfix_path")] get { return Client.Friend[PlayerID] != null; } }
        [XLua.GenPath("Hotfix_path")]
        public virtual void InitInfo(JObject json)
        {
            PlayerID = json["ID"].GetString();
            // Some payloads carry the ID as a numeric "PlayerID" rather than a string "ID", so the
            // number is turned into a string.
            if (PlayerID == null)
            {
                PlayerID = json["PlayerID"].AsInt().ToString();
            }
            // Avatar must exist before AvatarID is assigned, because that setter writes into it.
            Avatar = new CommonIcon();
            AvatarID = json["AvatarID"].AsInt();
            // The frame is not read from the JSON; it is always reset to the configured
            // "DefaultFrame".
            FrameID = Client.System.GetMiscValue<int>("DefaultFrame");
            Nickname = json["Nickname"].AsString();
            Level = new PlayerLevel(json["Level"].AsInt(), json["Exp"].OptInt(0));
            VIPLevel = new VIPLevel(json["VipLevel"].OptInt(0), json["VipPaidGem"].OptInt(0));
            CreateAt = json["CreateAt"].OptLong(0);
            // Guild and Artifact are assigned only when present, so re-initialising an existing
            // object without these keys leaves their earlier values in place.
            JObject guild = json["Guild"].GetObject();
            if (guild != null)
            {
                Guild = new GuildInfo(guild);
            }
            CashConsume = json["CashConsume"].OptInt(0);
            // Robot defaults to false when the key is missing.
            isRobot = json["Robot"].OptBool(false);
            JObject art = json["Artifact"].GetObject();
            if (art != null)
            {
                Artifact = new ArtifactInfo(art, art["Index"].OptInt(0));
            }
        }
        [XLua.GenPath("Hotfix_path")]
        public void InitInfo(String jsonStr)
        {
            InitInfo(JObject.Parse(jsonStr));
        }
        [XLua.GenPath("Hotfix_path")]
        public virtual String ToJsonString()
        {
            var json = new JObject();
            json["ID"] = PlayerID;
            json["AvatarID"] = AvatarID;
            json["Nickname"] = Nickname;
            json["Level"] = (int)Level;
            json["Exp"] = (int)Level.Exp;
            // VIP data and CashConsume are written only when above zero; InitInfo's OptInt(0)
            // defaults restore the zeros on the way back.
            if ((int)VIPLevel.Level > 0)
            {
                json["VipLevel"] = (int)VIPLevel.Level;
                json["VipPaidGem"] = VIPLevel.PaidGem;
            }
            if (Guild != null)
            {
                // Only the guild's ID and Name are written.
                var jGuild = new JObject();
                jGuild["ID"] = Guild.ID;
                jGuild["Name"] = Guild.Name;
                json["Guild"] = jGuild;
            }
            if ((int)CashConsume > 0)
            {
                json["CashConsume"] = (int)CashConsume;
            }
            return json.ToString();
        }
        [XLua.GenPath("Hotfix_path")]
        public PlayerInfo DumpInfo()
        {
            return new PlayerInfo()
            {
                PlayerID = this.PlayerID,
                Avatar = new CommonIcon(this.Avatar),
                Nickname = this.Nickname,
                Level = new PlayerLevel((int)this.Level, (int)this.Level.Exp),
                VIPLevel = new VIPLevel((int)this.VIPLevel, this.VIPLevel.PaidGem),
                Guild = this.Guild,
                Artifact = this.Artifact,
                CashConsume = this.CashConsume,
            };
        }
        [XLua.GenPath("Hotfix_path")]
        public void CopyInfo(PlayerInfo other)
        {
            this.PlayerID = other.PlayerID;
            this.Avatar = new CommonIcon(other.Avatar);
            this.Nickname = other.Nickname;
            this.Level = new PlayerLevel((int)other.Level, (int)other.Level.Exp);
            this.VIPLevel = new VIPLevel((int)other.VIPLevel, other.VIPLevel.PaidGem);
            this.Guild = other.Guild;
            this.Artifact = other.Artifact;
            this.CashConsume = other.CashConsume;
        }
        [XLua.GenPath("Hotfix_path")]
        public bool IsDiffInfo(PlayerInfo other)
        {
            bool guildFlag = false;
            // Joining or leaving a guild counts as a difference; when both have a guild, only the
            // names are compared.
            if ((other.Guild == null && Guild != null) || (other.Guild != null && Guild == null))
            {
                guildFlag = true;
            }
            else if (other.Guild != null && Guild != null)
            {
                guildFlag = this.Guild.Name.CompareTo(other.Guild.Name) != 0;
            }
            return this.Nickname.CompareTo(other.Nickname) != 0
                || this.Level.Level != other.Level.Level
                || this.VIPLevel.Level != other.VIPLevel.Level
                || guildFlag;
        }
    }

    public class PlayerLevel : LevelModel
    {
        [XLua.GenPath("_c.Hotfix_path")]
        public PlayerLevel(Int32 level, Int32 exp) : base(level, exp) { }
        [XLua.GenPath("Hotfix_path")]
        public override int GetExpByLevel(int level)
        {
            if (Client.Player.Levels.ContainsKey(level))
            {
                return (int)Client.Player.Levels[level].Exp;
            }
            // When the level is unknown, the error is logged and 0 is returned, so callers get no
            // exception.
            UnityEngine.Debug.LogError("Player level " + level + " not exist!");
            return 0;
        }
        public override int MaxLevel { [XLua.GenPath("Hotfix_path")] get { return Client.Player.MaxLevel; } }
        /// <summary>
        /// The indexer throws if the current level has no row, unlike GetExpByLevel.
        /// </summary>
        public PlayerLevelData Data { [XLua.GenPath("Hotfix_path")] get { return Client.Player.Levels[(int)Level]; } }
    }

    public class PlayerLevelData
    {
        public cint Exp;
        public cint MaxStamina;
        public cint StaminaReward;
        public cint FriendLimit;
        [XLua.GenPath("_c.Hotfix_path")]
        public PlayerLevelData(SqliteDataReader reader)
        {
            // Each column must come back as a boxed Int32, or the unboxing cast throws.
            Exp = (int)reader.GetValue("Exp");
            MaxStamina = (int)reader.GetValue("MaxStamina");
            StaminaReward = (int)reader.GetValue("StaminaReward");
            FriendLimit = (int)reader.GetValue("FriendLimit");
        }
    }

    public class SpecialCard
    {
        /// <summary>
        /// Backing delegate for OnChange; it receives the remaining days before and after a
        /// deadline change.
        /// </summary>
        private Action<int, int> cbr;
        public event Action<int, int> OnChange
        {
            [XLua.GenPath("Hotfix_path")]
            add { cbr += value; }
            [XLua.GenPath("Hotfix_path")]
            remove { cbr -= value; }
        }

        /// <summary>
        /// A value of 0 means no deadline is set, and RemainDays reports 0.
        /// </summary>
        protected long deadLine;
        [XLua.GenPath("_c.Hotfix_path")]
        public SpecialCard()
        {
            deadLine = 0;
        }
        [XLua.GenPath("_c.Hotfix_path")]
        public SpecialCard(JObject json)
        {
            deadLine = json["DeadLine"].OptLong(0);
        }
        public Int32 RemainDays { [XLua.GenPath("Hotfix_path")] get {
                if (deadLine == 0)
                {
                    return 0;
                }
                long now = Client.System.NowTimeStamp;
                if (now >= deadLine)
                {
                    return 0;
                }
                long remain = deadLine - now;
                // Seconds are rounded up to whole days; 90000 seconds left gives 2 days, and
                // exactly 86400 gives 1.
                return Mathf.CeilToInt(remain / 86400f);
            }
        }
        [XLua.GenPath("Hotfix_path")]
        public void SetDeadLine(long deadLine)
        {
            // Listeners are called only when the raw deadline changes, though the old and new day
            // counts passed to them can still be equal.
            if (this.deadLine != deadLine)
            {
                // The day counts are read from RemainDays on both sides of the assignment, so both
                // use the same current time.
                int oldValue = RemainDays;
                this.deadLine = deadLine;
                int newValue = RemainDays;
                if (cbr != null)
                {
                    cbr(oldValue, newValue);
                }
            }
        }
    }

    public class Stamina : AutoRestoreValue
    {
        public float Bonus;
        public int LimitValue;
        [XLua.GenPath("_c.Hotfix_path")]
        public Stamina(int maxValue, int restoreTime, int limitValue) : base(true, maxValue, restoreTime)
        {
            Bonus = 1f;
            // 0 means no limit; any other limit is raised to at least maxValue. With max 100, a
            // limit of 50 becomes 100 and a limit of 200 stays 200.
            LimitValue = (limitValue == 0 || limitValue >= maxValue) ? limitValue : maxValue;
            // Every stamina change is sent on as a Player_StaminaChange event.
            OnChange += _OnChange;
        }
        public Boolean IsReachLimit { [XLua.GenPath("Hotfix_path")] get { return LimitValue > 0 && NowValue >= LimitValue; } }
        /// <summary>
        /// Stored in Client.System.DailyValue under "BuyStamina"; it reads as 0 when the key is
        /// absent.
        /// </summary>
        public Int32 TodayBuyTimes { [XLua.GenPath("Hotfix_path")] get { return Client.System.DailyValue["BuyStamina"].OptInt(0); } [XLua.GenPath("Hotfix_path")] set { Client.System.DailyValue["BuyStamina"] = value; } }
        public Int32 RemainBuyTimes { [XLua.GenPath("Hotfix_path")] get { return BuyLimit - TodayBuyTimes; } }
        /// <summary>
        /// The daily purchase cap comes from the player's current VIP level row.
        /// </summary>
        public Int32 BuyLimit { [XLua.GenPath("Hotfix_path")] get { return Client.Me.VIPLevel.Data.LimitBuyStamina; } }
        public Int32 BuyGemCost { [XLua.GenPath("Hotfix_path")] get {
                int a = Client.System.GetMiscValue<int>("Stamina.RechargeGemCost_a");
                int b = Client.System.GetMiscValue<int>("Stamina.RechargeGemCost_b");
                int c = Client.System.GetMiscValue<int>("Stamina.RechargeGemCost_Max");
                // TodayBuyTimes / b is integer division, so the cost doubles every b purchases.
                // With a=10 and b=2, purchases 0–1 cost 10, purchases 2–3 cost 20 and purchase 4
                // costs 40, until the cap c is reached.
                double num = Mathf.Abs(a * Mathf.Pow(2, TodayBuyTimes / b));
                if (num > c) num = c;
                return Convert.ToInt32(num);
            }
        }
        public Int32 BuyStaAmount { [XLua.GenPath("Hotfix_path")] get {
                var num = Client.System.GetMiscValue<int>("Stamina.RechargeAmount");
                // The bonus scales the amount only when it is above 1; with 60 and a bonus of 1.5,
                // 90 is returned.
                if (Bonus > 1)
                {
                    num = Mathf.RoundToInt(num * Bonus);
                }
                return num;
            }
        }
        [XLua.GenPath("Hotfix_path")]
        public StaminaBuyState GetBuyState()
        {
            // Checks run in order, so the stamina limit is reported before running out of
            // purchases, and both come before a lack of gems.
            if (IsReachLimit)
            {
                return StaminaBuyState.ReachLimit;
            }
            else if (RemainBuyTimes <= 0)
            {
                return StaminaBuyState.NoRemainTimes;
            }
            else if (Client.Me.Gem.Amount < BuyGemCost)
            {
                return StaminaBuyState.NoGem;
            }
            return StaminaBuyState.CanBuy;
        }
        public Boolean CanBuy { [XLua.GenPath("Hotfix_path")] get { return GetBuyState() == StaminaBuyState.CanBuy; } }
        [XLua.GenPath("Hotfix_path")]
        public void BuyStamina(Action<bool> onDone = null)
        {
            // A failed local check reports false at once and sends no request.
            if (!CanBuy)
            {
                if (onDone != null) onDone(false);
                return;
            }
            var packItem = new PackItem()
            {
                M = "Stamina",
                A = "BuyStamina",
                OnDone = onDone,
                CallBack = __cbBuyStamina,
            };
            // The request is queued with onDone attached; on a successful reply, __cbBuyStamina
            // applies the server's values.
            WsClient.Ins.AddPack(packItem, false);
        }
        [XLua.GenPath("_cb.Hotfix_path")]
        private void _OnChange(int oldValue, int newValue)
        {
            Client.EventMgr.SendEvent(EventEnum.Player_StaminaChange, oldValue, newValue);
        }
        [XLua.GenPath("_cb.Hotfix_path")]
        private void __cbBuyStamina(PackItem pack)
        {
            if (pack.Success)
            {
                // Reply layout: [0] today's purchase count, [1] the new gem amount, and [2] and
                // [3] the arguments passed to SetValue.
                TodayBuyTimes = pack.Msg[0].AsInt();
                Client.Me.Gem.SetAmount(pack.Msg[1].AsInt());
                SetValue(pack.Msg[2].AsInt(), pack.Msg[3].AsLong());
                Client.EventMgr.SendEvent(EventEnum.Player_BuyStamina);
            }
        }
    }

    public class VIPLevel : LevelModel
    {
        [XLua.GenPath("_c.Hotfix_path")]
        public VIPLevel(int level, int paidgem) : base(level, paidgem) { }
        public override int MaxLevel { [XLua.GenPath("Hotfix_path")] get { return Client.VIP.MaxLevel; } }
        /// <summary>
        /// VIP reuses the base model's exp as the total paid gems.
        /// </summary>
        public int PaidGem { [XLua.GenPath("Hotfix_path")] get { return (int)Exp; } }
        public int NextLevelPaidGem { [XLua.GenPath("Hotfix_path")] get { return NextLevelExp; } }
        public override int MinLevel { [XLua.GenPath("Hotfix_path")] get { return 0; } }
        public VIPLevelData Data { [XLua.GenPath("Hotfix_path")] get { return Client.VIP.VIPList[(int)Level]; } }
        [XLua.GenPath("Hotfix_path")]
        public override int GetExpByLevel(int level)
        {
            // At the top VIP level there is no next threshold, so 0 is returned; otherwise the
            // value is the PaidGem stored for that level's row.
            if (level == MaxLevel) return 0;
            return Client.VIP.VIPList[level].PaidGem;
        }
    }

}
