namespace GameClient
{
    /// <summary>
    /// 订单类型（OrderType 列的整数值）
    /// </summary>
    public enum OrderType
    {
        Gem = 1,              // 钻石
        MonthCard = 2,        // 月卡
        FakeMonthCard = 3,    // 月卡体验
        GrowthFund = 4,       // 成长基金
        GiftPackage = 5,      // 礼包
        MallPackage = 6,      // 商城礼包
    }
}
