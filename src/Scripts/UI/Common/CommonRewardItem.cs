/*
 * Shows one reward as an icon, an optional name and an amount prefixed with "x". It also reports
 * its own width so rewards can be laid out side by side.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 奖励项：小图标和数量(横向排列用itemWidth)
    /// </summary>
    public class CommonRewardItem : MonoBehaviour
    {
        public UISprite sprIcon;
        public UILabel labName;
        public UILabel labAmount;

        /// <summary>
        /// 间隔
        /// </summary>
        public float gap = 10f;

        /// <summary>
        /// 当前奖励
        /// </summary>
        [System.NonSerialized]
        public ItemInfo info;

        /// <summary>
        /// 占用的宽度
        /// </summary>
        public float itemWidth
        {
            get
            {
                // Sums the icon and amount widths plus one gap, and adds the name width only while
                // the name label is shown. For example 40 + 30 + 10 = 80, or 140 with a 60-wide
                // name.
                float width = sprIcon.width + labAmount.width + gap;
                if (labName != null && labName.gameObject.activeSelf)
                {
                    width += labName.width;
                }
                return width;
            }
        }

        public void SetItemData(ItemInfo _info, bool isShowName)
        {
            info = _info;
            // _info must not be null. The icon comes from the Content sprite of its data.
            sprIcon.atlas = UIData.GetUIAtlas(info.Data.Icon.Content.AtlasName);
            sprIcon.spriteName = info.Data.Icon.Content.SpriteName;
            if (labName != null)
            {
                labName.gameObject.SetActive(isShowName);
                // The name text is written even when the label is hidden.
                labName.text = info.Data.Name;
            }
            labAmount.text = "x" + info.Amount;
        }
    }
}
