/*
 * Fills an item icon from ItemData. It sets the icon, frame and mark sprites through a helper that
 * ignores a missing widget or missing sprite data. It also writes the name, shown according to
 * IsShowName, and an optional amount with a prefix. The mark widget is hidden when the item has no
 * mark.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 通用物品图标：图片、边框、标记、名称、数量
    /// </summary>
    public class CommonItemIcon : MonoBehaviour
    {
        public UISprite sprIcon;
        public UISprite sprFrame;
        public UISprite sprMark;
        public UILabel labName;
        public UILabel labAmount;

        /// <summary>
        /// 是否显示名称
        /// </summary>
        public bool IsShowName = true;

        /// <summary>
        /// 当前物品
        /// </summary>
        [System.NonSerialized]
        public ItemData data;

        /// <summary>
        /// 设置物品图标
        /// </summary>
        /// <param name="_data">物品</param>
        /// <param name="_amount">数量，null不显示</param>
        /// <param name="_prefix">数量前缀</param>
        public void SetItemIconData(ItemData _data, int? _amount = null, string _prefix = "x")
        {
            data = _data;
            // A null _data throws here, because its Icon is read at once.
            ItemIcon icon = data.Icon;
            SetSprite(sprIcon, icon.Content);
            // A null Frame leaves the frame sprite from the previous item, since SetSprite returns
            // early.
            SetSprite(sprFrame, icon.Frame);
            if (sprMark != null)
            {
                sprMark.gameObject.SetActive(icon.Mark != null);
                SetSprite(sprMark, icon.Mark);
            }
            if (labName != null)
            {
                labName.gameObject.SetActive(IsShowName);
                // The text is written even while the label is hidden.
                labName.text = data.Name;
            }
            if (labAmount != null)
            {
                labAmount.gameObject.SetActive(_amount != null);
                // With _amount 5 and the default prefix this shows x5. A null amount hides the
                // label and clears its text.
                labAmount.text = _amount != null ? _prefix + _amount.Value : string.Empty;
            }
        }

        private void SetSprite(UISprite _sprite, SpriteData _data)
        {
            if (_sprite == null || _data == null)
            {
                return;
            }
            _sprite.atlas = UIData.GetUIAtlas(_data.AtlasName);
            _sprite.spriteName = _data.SpriteName;
        }
    }
}
