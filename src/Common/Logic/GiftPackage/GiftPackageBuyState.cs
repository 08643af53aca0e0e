namespace GameClient
{
    /// <summary>
    /// 礼包购买状态
    /// </summary>
    public enum GiftPackageBuyState
    {
        CanBuy,
        SoldOut,
        PayNotEnabled,
        IsPaying,
        NoCurrency,
        OutDate,
        NeedVipLevel,
    }

    /// <summary>
    /// 礼包限购方式（服务器下发的整数值）
    /// </summary>
    public enum GiftPackageLimitType
    {
        Normal = 0,    // 个人限购
        Server = 1,    // 全服限购
        Daily = 2,     // 每日限购
    }

    /// <summary>
    /// 礼包标签（服务器下发的整数值）
    /// </summary>
    public enum GiftPackageStatus
    {
        HotSale = 1,    // 热卖
    }
}
