/*
 * Lists the purchase states that a gift-package task can be in.
 */
namespace GameClient
{
    /// <summary>
    /// 礼包任务的购买状态
    /// </summary>
    public enum GiftPackageState
    {
        CanBuy,
        Locked,
        Limited,
        NoOrder,
        PayNotEnable,
        IsPaying,
    }
}
