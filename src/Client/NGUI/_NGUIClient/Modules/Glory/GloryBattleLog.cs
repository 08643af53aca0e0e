/*
 * Holds one Glory battle record parsed from a JSON object: the opponent's info read from that same
 * object, the win flag, the score change and the time. TimeBefore is Client.System.NowTimeStamp
 * minus Time.
 */
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient
{
    public class GloryBattleLog
    {
        public PlayerInfo Enemey;
        public bool Win;
        public long Time;
        public int ScoreChange;

        public long TimeBefore
        {
            get { return Client.System.NowTimeStamp - Time; }
        }

        public GloryBattleLog(JObject json)
        {
            Enemey = new PlayerInfo();
            Enemey.InitInfo(json);

            ScoreChange = json["ScoreChange"].AsInt();
            Win = json["Win"].AsBool();
            Time = json["Time"].AsLong();
        }
    }
}
