namespace GameClient
{
    /// <summary>
    /// 矿场日志的操作类型（服务器下发的整数值）
    /// </summary>
    public enum MineOperationType
    {
        Get = 0,       // 占领空矿
        Occupy = 1,    // 占领他人矿场
        Attack = 2,    // 抢夺
        Defend = 3,    // 防御
    }
}
