/*
 * Holds an arena holder read either from a server JSON object or from one table row. The JSON path
 * builds the defending team with its heroes, an optional combo skill and the player's artifact.
 * The table path fills only ID, avatar, nickname, level and reign time, sets VIP level to zero and
 * builds no team.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 恶魔竞技场擂主（当前守擂者或上届冠军）
    /// </summary>
    public class EvilArenaEnemy : PlayerInfo
    {
        /// <summary>
        /// 守擂时长(秒)
        /// </summary>
        public long ReignTime;

        /// <summary>
        /// 守擂阵容
        /// </summary>
        public TeamInfo Team;

        public EvilArenaEnemy(JObject json)
        {
            InitInfo(json);
        }

        /// <summary>
        /// 读取单行配置表（上届冠军、当前擂主）
        /// </summary>
        public EvilArenaEnemy(SqliteDataReader reader)
        {
            // Advances the reader itself, so the caller passes a reader placed before its first
            // row, and only that one row is read.
            reader.Read();
            PlayerID = reader.GetValue("ID").ToString();
            Avatar = new CommonIcon();
            AvatarID = (int)reader.GetValue("AvatarID");
            Nickname = (string)reader.GetValue("Nickname");
            Level = new PlayerLevel((int)reader.GetValue("Level"), 0);
            VIPLevel = new VIPLevel(0, 0);
            ReignTime = (int)reader.GetValue("ReignTime");
        }

        public override void InitInfo(JObject json)
        {
            base.InitInfo(json);
            ReignTime = json["ReignTime"].OptLong(0);

            var teamJson = json["Team"].OptArray(null);
            if (teamJson != null)
            {
                Team = new TeamInfo();
                Team.LoadHero(teamJson);
                var comboSkill = json["ComboSkill"].GetObject();
                if (comboSkill != null)
                    Team.LoadComboSkill(comboSkill);
                Team.LoadArtifact(Artifact);
            }
        }
    }
}
