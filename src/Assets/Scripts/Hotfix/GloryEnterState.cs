/*
 * Two status enums, one for entering the Glory battle and one for buying its tickets, each
 * numbered from 0.
 */
namespace GameClient
{
    /// <summary>
    /// 荣耀之战进入状态
    /// </summary>
    public enum GloryEnterState
    {
        CanEnter,
        Limited,
        BuyTicketLimited,
    }

    /// <summary>
    /// 购买荣耀之战次数状态
    /// </summary>
    public enum BuyGloryTicketState
    {
        CanReset,
        HasRemainPlayTimes,
        Limited,
        NoGem,
    }
}
