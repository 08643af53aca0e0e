/*
 * Builds one cross-guild fight record from a server JSON object: our side is resolved to a guild
 * member, their side to a GuildAcrossPlayerInfo, plus the fight time and result. Records sort
 * newest first.
 */
using System;
using XPlugin.Data.Json;
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class GuildAcrossFightLog : IComparable
    {
        public GuildAcrossFightStage Stage;
        public GuildPlayer OurSide;
        public GuildAcrossPlayerInfo TheirSide;
        public long Time;
        public bool Win;
        

        public GuildAcrossFightLog(JObject json)
        {
            // When no PlayerID is given, the record is taken to be about the local player.
            if (json["PlayerID"].GetString() != null)
            {
                OurSide = Client.Me.Guild.GetMember(json["PlayerID"].AsString());
            }
            else
            {
                OurSide = Client.Me.Guild.MyPlayer;
            }
            TheirSide = new GuildAcrossPlayerInfo();
            // Enemy data may come nested under "Enemy" or flat in the record itself, so both
            // shapes go through the same InitInfo.
            if (json["Enemy"].GetObject() != null)
            {	
                TheirSide.InitInfo(json["Enemy"].AsObject());
            }
            else
            {
                TheirSide.InitInfo(json);
            }
            Time = json["Time"].AsLong();
            Win = json["Win"].AsBool();
        }

        public long TimeBefore
        {
            get
            {
                // Elapsed time is the gap between the client's current timestamp and the fight
                // time, in the same units as both.
                return Client.System.NowTimeStamp - Time;
            }
        }

        public int CompareTo(object obj)
        {
            var log = obj as GuildAcrossFightLog;
            if (log == null)
                throw new ArgumentException("obj");
            // The arguments are swapped so the order is descending. With this.Time=100 and
            // log.Time=200, the result is 1, so the newer log sorts first.
            return log.Time.CompareTo(this.Time);
        }
    }
}
