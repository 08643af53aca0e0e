/*
 * Result codes for whether the growth fund can be bought, or why not.
 */
namespace GameClient
{
    /// <summary>
    /// 成长基金购买状态
    /// </summary>
    public enum GrowthFundState
    {
        CanBuy,
        Locked,
        Limited,
        NoOrder,
        PayNotEnable,
        IsPaying,
    }
}
