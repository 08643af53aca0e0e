namespace Game
{
    /// <summary>
    /// 技能对目标的命中结果
    /// </summary>
    public enum MissState
    {
        Hitted,
        Missed,
    }
}
