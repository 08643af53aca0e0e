namespace GameClient
{
    /// <summary>
    /// 好友日志类型
    /// </summary>
    public enum FriendLogType
    {
        /// <summary>
        /// Implicit values: SendFavor 0, ReceivedFavor 1.
        /// </summary>
        SendFavor,
        ReceivedFavor,
    }
}
