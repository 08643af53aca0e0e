/*
 * A SkillInfo built from a skill ID with null and 0 passed to the base constructor, then given its
 * rating and level.
 */
namespace GameClient
{
    /// <summary>
    /// 神器主技能
    /// </summary>
    public class ArtifactSkillInfo : SkillInfo
    {
        public ArtifactRatingData Rating;

        public ArtifactSkillInfo(int skillID, ArtifactRatingData rating, int level)
            : base(null, skillID, 0)
        {
            Rating = rating;
            Level = level;
        }
    }
}
