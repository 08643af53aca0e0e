/*
 * Parses one arena battle record, reading the opponent's player fields from the same JSON object
 * as the result, time and ranking change.
 */
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 竞技场战报
    /// </summary>
    public class ArenaBattleLog
    {
        public PlayerInfo Enemy;
        public bool Win;
        public long Time;
        /// <summary>
        /// 排名变化
        /// </summary>
        public int RankingChange;

        public long TimeBefore
        {
            // Elapsed time since the battle: a current time of 1000 and a Time of 940 give 60.
            get { return Client.System.NowTimeStamp - Time; }
        }

        public ArenaBattleLog(JObject json)
        {
            Enemy = new PlayerInfo();
            Enemy.InitInfo(json);

            RankingChange = json["RankingChange"].OptInt(0);
            Win = json["Win"].AsBool();
            Time = json["Time"].AsLong();
        }
    }
}
