/*
 * Buy, refresh and item states for the activity shop; the first two are numbered from 0 in
 * declared order, and the item state declares no members.
 */
namespace GameClient
{
    /// <summary>
    /// 活动商店商品购买状态
    /// </summary>
    public enum ActivityShopBuyState
    {
        CanBuy,
        SoldOut,
        PayNotEnabled,
        IsPaying,
        NoCurrency,
        NeedVipLevel,
        NeedCashConsum,
    }

    /// <summary>
    /// 活动商店刷新状态
    /// </summary>
    public enum ActivityShopRefreshState
    {
        CanRefresh,
        NoCurrency,
    }

    /// <summary>
    /// 活动商店商品状态（服务器下发的整数值，代码中未按名字使用）
    /// </summary>
    public enum ActivityShopItemState
    {
    }
}
