namespace GameClient
{
    /// <summary>
    /// 好友礼物类型（服务器下发的整数值）
    /// </summary>
    public enum FriendGiftType
    {
        Item = 0,        // 道具
        Artifact = 1,    // 神器
    }

    /// <summary>
    /// 好友礼物领取状态
    /// </summary>
    public enum FriendGiftGetStatus
    {
        CanGet,
        AlreadyGot,
        NoCurrency,
        NoGold,
        NoGem,
    }

    /// <summary>
    /// 好友礼物日志类型（服务器下发的整数值）
    /// </summary>
    public enum FriendGiftLogType
    {
        Give = 0,     // 赠送
        Get = 1,      // 收到
        IsGot = 2,    // 已领取
    }
}
