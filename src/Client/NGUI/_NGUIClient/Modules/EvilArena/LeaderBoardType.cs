namespace GameClient
{
    /// <summary>
    /// 排行榜类型（以整数发给服务器，代码中未按名字使用）
    /// </summary>
    public enum LeaderBoardType
    {
    }
}
