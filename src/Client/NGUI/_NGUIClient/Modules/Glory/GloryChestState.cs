namespace GameClient
{
    /// <summary>
    /// 荣耀宝箱状态（服务器下发的整数值）
    /// </summary>
    public enum GloryChestState
    {
        /// <summary>
        /// These numbers are the integers the server sends, so they must not be renumbered.
        /// </summary>
        Locked = 0,          // 未解锁
        UnLocked = 1,        // 可领取
        Rewarded = 2,        // 已领取
    }
}
