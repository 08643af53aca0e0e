/*
 * A player entry for the guild battle leaderboard that adds a rank and the damage dealt, and that
 * serves as its own IPlayerLeader player, rank index and damage caption.
 */
namespace GameClient
{
    using XPlugin.Data.Json;
    public class GuildBattleRankInfo : PlayerInfo, IPlayerLeader
    {
        public int Ranking;
        public int BattleDamage;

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
                return Ranking;
            }
        }

        public string RankingText
        {
            get
            {
                return "造成伤害：" + BattleDamage;
            }
        }

        public override void InitInfo(JObject json)
        {
            // Base player fields are read first, then the two extra keys, which are matched
            // exactly as written: "ranking" and "Damage".
            base.InitInfo(json);
            Ranking = json["ranking"].AsInt();
            BattleDamage = json["Damage"].AsInt();
        }
    }
}
