/*
 * Describes an opposing cross-guild player as an ArenaEnemy: identity, level, VIP, guild, season
 * stats and battle team, parsed from JSON that may wrap the player under "Player". It also exposes
 * the display values required by IPlayerLeader.
 */
using System;
using XPlugin.Data.Json;
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class GuildAcrossPlayerInfo : ArenaEnemy, IPlayerLeader
    {
        public int Score = 0;
        private int ServerID = 0;
        public long SignUpTime;
        public int ChannelID;//渠道ID;
        public string ChannelName;//渠道名称
        public int WinCount;
        public int FailCount;

        public GuildAcrossPlayerInfo()
        {

        }

        /// <summary>
        /// Accepts either {Player:{...}, Team, Score...} or a flat object. Player fields come from
        /// the inner object, while stats, team and buffs always come from the outer json.
        /// </summary>
        public override void InitInfo(JObject json)
        {
            JObject player = json;
            if (json["Player"].GetObject() != null)
            {
                player = json["Player"].AsObject();
            }
            // Init Player
            InitPlayerInfo(player);
            // This runs after InitPlayerInfo, so a "GuildID" here replaces any guild that was
            // built from the "Guild" key.
            string guildID = player["GuildID"].GetString();
            if (guildID != null)
            {
                // Init Guild
                Guild = new GuildInfo();
                Guild.ID = guildID;
                // 有可能没有公会 没有名字 返回 null
                Guild.Name = player["GuildName"].OptString();
            }
            SignUpTime = json["SignUpTime"].OptLong(0);
            ServerID = json["ZoneID"].OptInt(0);
            ChannelID = json["ChannelID"].OptInt(0);
            ChannelName = json["ChannelName"].OptString();
            WinCount = json["WinCount"].OptInt(0);
            FailCount = json["FailCount"].OptInt(0);
            Score = json["Score"].OptInt(0);
            // Init Team
            var team = json["Team"].OptArray(null);
            // A new team is built only when a "Team" array is present. Artifact and buffs are then
            // applied to whatever Team exists, including one set before this call.
            if (team != null)
            {
                Team = new TeamInfo();
                Team.LoadHero(team);
            }

            if (Team != null)
            {
                Team.LoadArtifact(Artifact);
                Team.LoadBuff(Client.Buff.GetBuffList(json["Buff"].GetArray()));
            }
        }

        protected void InitPlayerInfo(JObject json)
        {
            // A string "ID" is preferred. Otherwise the numeric "PlayerID" is converted to text,
            // so PlayerID is always a string afterwards.
            PlayerID = json["ID"].GetString();
            if (PlayerID == null)
            {
                PlayerID = json["PlayerID"].AsInt().ToString();
            }
            // Init Icon
            Avatar = new CommonIcon();
            AvatarID = json["AvatarID"].AsInt();
            // The frame is not read from the JSON. It always takes the configured default frame.
            FrameID = Client.System.GetMiscValue<int>("DefaultFrame");
            // 添加昵称
            Nickname = json["Nickname"].AsString();
            // 添加等级
            Level = new PlayerLevel(json["Level"].AsInt(), json["Exp"].OptInt(0));
            // 添加Vip等级
            VIPLevel = new VIPLevel(json["VipLevel"].OptInt(0), json["VipPaidGem"].OptInt(0));
            // Init Guild
            string guildID = json["Guild"].GetString();
            if (guildID != null)
            {
                Guild = new GuildInfo();
                Guild.ID = guildID;
                // 有可能没有公会 没有名字 返回 null
                Guild.Name = json["GuildName"].OptString();
            }
        }

        public string WinRate
        {
            get
            {
                // With no recorded fights, a fixed placeholder text is returned instead of
                // dividing by zero.
                if (WinCount + FailCount == 0)
                {
                    return "无";
                }

                // For example, 3 wins and 1 loss gives 0.75, which is formatted with the culture's
                // "P" percent pattern.
                return ((float)WinCount / (WinCount + FailCount)).ToString("P");
            }
        }

        public string ServerName
        {
            get
            {
                // PlayerID "s2_123" with ServerID 5 yields "s2_5区".
                return PlayerID.Split('_')[0] + "_" + ServerID + "区";
            }
        }

        public string GuildInfoText
        {
            get
            {
                return Guild.Name;
            }
        }

        public PlayerInfo Player
        {
            get
            {
                return this;
            }
        }

        public int RankingIndex
        {
            get
            {
                // The inherited arena Ranking is passed through for IPlayerLeader.
                return Ranking;
            }
        }

        public string RankingText
        {
            get
            {
                return WinCount + "胜";
            }
        }
    }
}
