namespace GameClient
{
    /// <summary>
    /// 英雄类型：按位标记，与 HeroData.HeroType 按位比较
    /// </summary>
    public static class HeroType
    {
        /// <summary>
        /// 不限类型
        /// </summary>
        public const int Any = 0;
    }
}
