/*
 * Parses a ranked arena opponent and its defence team, accepting player fields either nested under
 * Player or at the top level.
 */
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 竞技场对手（排行榜玩家）
    /// </summary>
    public class ArenaEnemy : PlayerInfo
    {
        /// <summary>
        /// 排名
        /// </summary>
        public int Ranking;

        /// <summary>
        /// 胜场
        /// </summary>
        public int WinCount;

        /// <summary>
        /// 防守阵容
        /// </summary>
        public TeamInfo Team;

        public override void InitInfo(JObject json)
        {
            var player = json;
            if (json["Player"].GetObject() != null)
                player = json["Player"].AsObject();

            base.InitInfo(player);

            // Ranking and win count are read from the outer object even when the player fields are
            // nested.
            Ranking = json["Ranking"].OptInt(0);
            WinCount = json["WinCount"].OptInt(0);

            var teamJson = json["Team"].OptArray(null);
            if (teamJson != null)
            {
                Team = new TeamInfo();
                Team.LoadHero(teamJson);
            }

            // Checks Team rather than teamJson, so a Team kept from an earlier call also receives
            // combo skill, artifact and buffs when the new JSON has no Team array.
            if (Team != null)
            {
                var comboSkill = json["ComboSkill"].GetObject();
                if (comboSkill != null)
                    Team.LoadComboSkill(comboSkill);

                Team.LoadArtifact(Artifact);
                Team.LoadBuff(Client.Buff.GetBuffList(json["Buff"].GetArray()));
            }
        }
    }
}
