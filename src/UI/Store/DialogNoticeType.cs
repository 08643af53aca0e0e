namespace UI
{
    /// <summary>
    /// 提示框的按钮个数
    /// </summary>
    public static class DialogNoticeType
    {
        /// <summary>
        /// Button count for a notice dialog that has a single button.
        /// </summary>
        public const int singlebtn = 1;
    }
}
