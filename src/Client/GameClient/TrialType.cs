namespace GameClient
{
    /// <summary>
    /// 试炼类型（表中与任务参数中的整数值）
    /// </summary>
    public enum TrialType
    {
        Supply = 1,       // 补给
        Equipment = 2,    // 装备
    }
}
