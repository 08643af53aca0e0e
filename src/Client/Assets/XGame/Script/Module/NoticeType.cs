namespace GameClient
{
    /// <summary>
    /// 公告类型（服务器下发的 type）
    /// </summary>
    public enum NoticeType
    {
        Text = 0,    // 文字
        Pic = 1,     // 图片
    }
}
