namespace GameClient
{
    /// <summary>
    /// 激战玩家的阵营编号（与 FakeMeleePlayer.union 相同：自己所在的一方为 0）
    /// </summary>
    public static class PlayerStats
    {
        public static class Union
        {
            public const int Alliance = 0;
        }
    }
}
