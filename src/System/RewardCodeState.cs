namespace GameClient
{
    /// <summary>
    /// 兑换码结果（服务器下发的整数值）
    /// </summary>
    public enum RewardCodeState
    {
        Success = 0,        // 成功
        NotExist = 1,       // 不存在
        AlreadyUsed = 2,    // 已使用
        UsedOut = 3,        // 已领完
        Limited = 4,        // 次数受限
    }
}
