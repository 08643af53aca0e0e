namespace UI
{
    /// <summary>
    /// 社交界面页签
    /// </summary>
    public enum SocialType
    {
        Praise,
        Share,
        Invite,
    }
}
