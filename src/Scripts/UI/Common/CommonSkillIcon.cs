/*
 * Fills a skill icon from a SkillInfo. It sets the sprite from the data's Icon and, when those
 * labels are assigned, the name and the level with a "Lv." prefix. info must not be null, and
 * sprIcon must be assigned.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 技能图标：图片、名称、等级
    /// </summary>
    public class CommonSkillIcon : MonoBehaviour
    {
        public UISprite sprIcon;
        public UILabel labName;
        public UILabel labLevel;

        /// <summary>
        /// 当前技能
        /// </summary>
        [System.NonSerialized]
        public SkillInfo info;

        public void SetData(SkillInfo _info)
        {
            info = _info;
            sprIcon.atlas = UIData.GetUIAtlas(info.Data.Icon.AtlasName);
            sprIcon.spriteName = info.Data.Icon.SpriteName;
            if (labName != null)
            {
                labName.text = info.Data.Name;
            }
            if (labLevel != null)
            {
                labLevel.text = "Lv." + info.Level;
            }
        }
    }
}
