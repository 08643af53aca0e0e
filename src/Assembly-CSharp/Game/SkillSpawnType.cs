/*
 * Sources for a skill's spawn position or rotation, as SkillSpawnInfo uses them.
 */
namespace Game
{
    /// <summary>
    /// 技能生成的位置
    /// </summary>
    public enum SkillSpawnType
    {
        User,
        Target,
        MountPoint,
        BuildIn,
        LookAtTarget,
    }
}
