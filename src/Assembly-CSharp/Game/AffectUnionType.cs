/*
 * Sides a skill can affect: none, the user itself, allies or enemies.
 */
namespace Game
{
    /// <summary>
    /// 技能影响的阵营
    /// </summary>
    public enum AffectUnionType
    {
        None,
        Self,
        Ally,
        Enemy,
    }
}
