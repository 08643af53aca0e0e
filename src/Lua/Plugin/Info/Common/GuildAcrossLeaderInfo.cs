/*
 * Extends GuildInfo with cross-server leaderboard data (power, score, participant count, zone)
 * read from JSON, and formats these values for display.
 */
using System;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using Mono.Data.Sqlite;

namespace GameClient
{
    public class GuildAcrossLeaderInfo : GuildInfo
    {
        private int totalPower = 0;
        public int Score = 0;
        public int joinCount = 0;
        public int ServerID;

        public GuildAcrossLeaderInfo()
        {

        }

        public string ServerName
        {
            get
            {
                // For ID "s3_1024" and ServerID 7, the first segment before '_' is kept and the
                // zone is appended, giving "s3_7区".
                string pre = "s0";
                string[] nLengths = ID.Split('_');
                if (nLengths != null && nLengths.Length > 0)
                {
                    pre = nLengths[0];
                }
                return pre + "_" + ServerID + "区";
            }
        }

        public void InitInfo(JObject json)
        {
            // The base guild fields must be filled first. The extra fields then come from the same
            // object, and a missing Count defaults to 1.
            base.Init(json);
            totalPower = json["BattlePower"].OptInt(0);
            joinCount = json["Count"].OptInt(1);
            Score = json["Score"].OptInt(0);
            ServerID = json["ZoneID"].AsInt();
        }
        public GuildInfo Guild
        {
            get
            {
                return this;
            }
        }
        public string TotalPower
        {
            get
            {
                return totalPower.ToString();
            }
        }
        public string JoinCount
        {
            get
            {
                // Shows participants against the guild's member limit, for example "12/30".
                return joinCount + "/" + Guild.MembersLimit;
            }
        }
    }
}
