/*
 * How an area skill picks targets among those it overlaps.
 */
namespace Game
{
    /// <summary>
    /// 范围技能的目标判定方式
    /// </summary>
    public enum OverlapAffectType
    {
        All,
        Nearst,
        ExceptNearst,
        AttackTargetOrNearst,
        MaxHP,
        LeastHp,
    }
}
