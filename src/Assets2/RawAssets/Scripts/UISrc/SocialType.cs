namespace UI
{
    /// <summary>
    /// 社交界面页签
    /// </summary>
    public enum SocialType
    {
        Praise = 1,     // 0 = no tab shown yet: the dialog's first ShowPraise fills the page
        Share,
        Invite,
    }
}
