namespace GameClient
{
    /// <summary>
    /// 好友请求的处理结果
    /// </summary>
    public enum FriendRequestState
    {
        Accepted,
        Refuced,
    }
}
