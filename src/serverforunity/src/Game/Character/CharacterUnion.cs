namespace Game
{
    /// <summary>
    /// 角色阵营，按位组合（2 的幂）；Teammate/Enemy 是位的序号，用法为 Mathf.Pow(2, (int)x)
    /// </summary>
    [System.Flags]
    public enum CharacterUnion
    {
        Union_0 = 0,     // 无阵营
        Union_2 = 2,     // 我方 (2^1)
        Union_4 = 4,     // 敌方 (2^2)
        Teammate = 1,    // 我方位序号
        Enemy = 2,       // 敌方位序号
    }
}
