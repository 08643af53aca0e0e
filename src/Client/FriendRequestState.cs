namespace GameClient
{
    /// <summary>
    /// 好友请求的处理结果
    /// </summary>
    public enum FriendRequestState
    {
        /// <summary>
        /// 未处理
        /// </summary>
        INIT,
        /// <summary>
        /// Implicit values follow declaration order: INIT 0, Accepted 1, Refuced 2.
        /// </summary>
        Accepted,
        Refuced,
    }
}
