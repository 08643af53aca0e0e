/*
 * One artifact talent row: a skill buff at the row's level (1 if the column is absent) and its
 * rating.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 神器天赋数据（ArtifactSkill表）：一个带品质的技能Buff
    /// </summary>
    public class ArtifactSkillData
    {
        public int ID;
        public BuffInfo Skill;
        public ArtifactRatingData Rating;

        public ArtifactSkillData(SqliteDataReader reader)
        {
            ID = (int)reader.GetValue("ID");
            Skill = new BuffInfo((int)reader.GetValue("SkillID"));
            Skill.Level = reader.OptValue<int>("Level", 1);
            // Ratings must already be loaded; ModArtifact.InitData reads ArtifactRating first.
            Rating = Client.Artifact.Ratings[(int)reader.GetValue("Rating")];
        }
    }
}
