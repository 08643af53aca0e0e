namespace GameClient
{
    /// <summary>
    /// 活动类型（服务器下发的 Type）
    /// </summary>
    public enum ActivityType
    {
        Normal = 0,         // 普通活动
        Notice = 1,         // 公告
        SpecialSell = 2,    // 特卖
        Loading = 3,        // 加载图
        FirstPay = 4,       // 首充
        ScanCode = 5,       // 扫码
    }

    /// <summary>
    /// 活动时间状态
    /// </summary>
    public enum ActivityState
    {
        Before,
        Started,
        Ended,
    }

    /// <summary>
    /// 活动时间显示方式
    /// </summary>
    public enum ActivityTimeType
    {
        Normal,
        Short,
    }
}
