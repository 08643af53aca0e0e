/*
 * Buy states returned by GetTurnState, where None means no activity, plus the server's integer
 * codes for normal or daily purchase limits.
 */
namespace GameClient
{
    /// <summary>
    /// 转盘购买状态
    /// </summary>
    public enum TurntableBuyState
    {
        None,
        CanBuy,
        SoldOut,
        PayNotEnabled,
        IsPaying,
        NoCurrency,
        OutDate,
        NeedVipLevel,
    }

    /// <summary>
    /// 转盘限购方式（服务器下发的整数值）
    /// </summary>
    public enum TurntableLimitType
    {
        Normal = 0,
        Daily = 1,     // 每日
    }
}
