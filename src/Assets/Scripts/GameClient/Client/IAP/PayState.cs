/*
 * Payment states, members numbered 0 to 3 in declared order.
 */
namespace GameClient
{
    /// <summary>
    /// 支付状态
    /// </summary>
    public enum PayState
    {
        CanPay,
        IsPaying,
        NotAvaliable,
        NotEnabled,
    }
}
