/*
 * Data holder for a window's title, size and close-button flag, all set by the constructor and
 * left public for later changes.
 */
namespace GameClient
{
    /// <summary>
    /// IMGUI 窗口：标题与大小（此处不绘制）
    /// </summary>
    public class GUIWindow
    {
        public string Title;
        public float Width;
        public float Height;
        /// <summary>
        /// 是否带关闭按钮
        /// </summary>
        public bool Closable;

        public GUIWindow(string title, float width, float height, bool closable)
        {
            Title = title;
            Width = width;
            Height = height;
            Closable = closable;
        }
    }
}
