namespace GameClient
{
    /// <summary>
    /// 关卡模式（LevelMode 列的整数值）
    /// </summary>
    public enum LevelMode
    {
        Normal = 0,
        Defense = 1,
    }
}
