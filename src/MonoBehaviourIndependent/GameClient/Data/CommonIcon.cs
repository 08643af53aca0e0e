namespace GameClient
{
    /// <summary>
    /// 通用图标：图片和边框
    /// </summary>
    public class CommonIcon
    {
        public CommonIcon() { }
        public CommonIcon(CommonIcon other)
        {
            this.Content = other.Content;
            this.Frame = other.Frame;
        }

        /// <summary>
        /// 图片
        /// </summary>
        public SpriteData Content;
        /// <summary>
        /// 边框
        /// </summary>
        public SpriteData Frame;
    }
}
