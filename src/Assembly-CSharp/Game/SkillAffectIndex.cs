namespace Game
{
    /// <summary>
    /// 技能影响的序号：SkillBase 按 0..5 建表，取值只由技能预设体序列化，代码中未按名字使用
    /// </summary>
    public enum SkillAffectIndex
    {
    }
}
