/*
 * Wraps one hero judgement parsed from JSON. It adds a sameness check and a praise call that is
 * forwarded to Client.Judge.
 */
using System;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 一条英雄评价：{Player, Judgement, PraiseCount, Timestamp}
    /// </summary>
    public class HeroJudgeItem
    {
        public PlayerInfo Player;
        public string Judgement;
        public int PraiseCount;
        public long Timestamp;

        public HeroJudgeItem(JObject json)
        {
            JObject player = json["Player"].GetObject();
            // Player stays null when the JSON has no player object.
            if (player != null)
            {
                Player = new PlayerInfo();
                Player.InitInfo(player);
            }
            Judgement = json["Judgement"].OptString(string.Empty);
            PraiseCount = json["PraiseCount"].OptInt(0);
            Timestamp = json["Timestamp"].OptLong(0);
        }

        /// <summary>
        /// 同一玩家同一时间的评价
        /// </summary>
        public bool IsSameJudge(HeroJudgeItem other)
        {
            // Matches on timestamp and player ID; returns false when either side has no player or
            // other is null.
            return other != null && Timestamp == other.Timestamp && Player != null && other.Player != null
                && Player.PlayerID == other.Player.PlayerID;
        }

        public void PraiseJudge(int heroID, Action<bool> onDone = null)
        {
            // Passes this item and heroID on to Client.Judge.PraiseJudge.
            Client.Judge.PraiseJudge(this, heroID, onDone);
        }
    }
}
