namespace GameClient
{
    /// <summary>
    /// 商店商品购买状态
    /// </summary>
    public enum ShopItemBuyState
    {
        CanBuy,
        SoldOut,
        NoCurrency,
    }

    /// <summary>
    /// 商店刷新状态
    /// </summary>
    public enum ShopRefreshState
    {
        CanRefresh,
        NoCurrency,
    }
}
