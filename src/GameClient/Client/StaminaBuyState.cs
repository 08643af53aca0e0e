/*
 * Stamina purchase outcomes, numbered 0 to 3 in declared order.
 */
namespace GameClient
{
    /// <summary>
    /// 购买体力状态
    /// </summary>
    public enum StaminaBuyState
    {
        CanBuy,
        NoGem,
        NoRemainTimes,
        ReachLimit,
    }
}
