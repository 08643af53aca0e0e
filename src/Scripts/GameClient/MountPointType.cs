namespace Game
{
    /// <summary>
    /// 角色挂载点
    /// </summary>
    public enum MountPointType
    {
        Body,
        Head,
    }
}
