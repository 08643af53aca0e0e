namespace GameClient
{
    /// <summary>
    /// 广播消息类型（服务器下发的整数值）
    /// </summary>
    public enum BroadcastMsgType
    {
        System = 0,    // 系统广播
    }
}
