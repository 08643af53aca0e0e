namespace Game
{
    /// <summary>
    /// 击退方向的参照
    /// </summary>
    public enum RepelDirType
    {
        FromSkill,
        FromUser,
    }
}
