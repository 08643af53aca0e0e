namespace GameClient
{
    /// <summary>
    /// 活动商店类型
    /// </summary>
    public enum ActivityShopType
    {
        Normal,
        Crack,
        Mat,
    }
}
