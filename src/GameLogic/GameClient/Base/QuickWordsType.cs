namespace GameClient
{
    /// <summary>
    /// 快捷语类型（Type 列的整数值）
    /// </summary>
    public enum QuickWordsType
    {
        /// <summary>
        /// Stored as the integer, so renumbering breaks existing Type column data.
        /// </summary>
        Common = 0,    // 通用
    }
}
