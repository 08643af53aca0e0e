namespace UI
{
    /// <summary>
    /// 角色界面页签
    /// </summary>
    public enum InfoToggleType
    {
        hero,
        skill,
        upgrade,
    }
}
