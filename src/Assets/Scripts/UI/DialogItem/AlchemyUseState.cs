/*
 * Result of ModAlchemy.GetUseState; the remaining-uses check comes before the gem check.
 */
namespace GameClient
{
    /// <summary>
    /// 点金状态
    /// </summary>
    public enum AlchemyUseState
    {
        CanUse,
        NoGem,
        NoRemainTimes,
    }
}
