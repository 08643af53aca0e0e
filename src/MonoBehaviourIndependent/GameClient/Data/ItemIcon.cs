/*
 * Extends CommonIcon with a corner mark, a clipped-image flag and an optional amount overlay. The
 * copy constructor copies all three after the base copy.
 */
namespace GameClient
{
    public class ItemIcon : CommonIcon
    {
        public ItemIcon() : base() { }
        public ItemIcon(ItemIcon other) : base(other)
        {
            this.Mark = other.Mark;
            this.IsClip = other.IsClip;
            this.Amount = other.Amount;
        }
        
        /// <summary>
        /// 右上角的类似于碎片的标记
        /// </summary>
        public SpriteData Mark;
        /// <summary>
        /// 被裁剪过的图片
        /// </summary>
        public bool IsClip;
        /// <summary>
        /// 左下角覆盖的数量信息
        /// </summary>
        public int? Amount;
    }
}
