namespace GameClient
{
    /// <summary>
    /// 任务状态
    /// </summary>
    public enum TaskState
    {
        Locked,       // 未开启
        Doing,        // 进行中
        Completed,    // 已完成，未领奖
        Rewarded,     // 已领奖
        Fail,         // 已失败
    }

    /// <summary>
    /// 任务种类（TaskMode 的整数值）
    /// </summary>
    public enum TaskMode
    {
        NormalTask = 0,           // 普通任务
        DailyTask = 1,            // 每日任务
        ActivityTask = 2,         // 活动任务
        ActivityDailyTask = 3,    // 活动每日任务
        CarnivalTask = 4,         // 嘉年华任务
    }
}
