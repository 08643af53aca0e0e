namespace GameClient
{
    /// <summary>
    /// 限时英雄奖励状态（服务器下发的整数值）
    /// </summary>
    public enum RewardState
    {
        Completed = 1,    // 可领取
        Rewarded = 2,     // 已领取
    }
}
