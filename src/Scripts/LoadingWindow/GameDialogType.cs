namespace UI
{
    /// <summary>
    /// 对话框类型常量
    /// </summary>
    public static class GameDialogType
    {
        /// <summary>
        /// 没有对话框，菜单占满全屏
        /// </summary>
        public const DialogType FULLDIALOG = DialogType.None;
    }
}
