/*
 * Base class for press-and-hold tips: subclasses supply the name, level and description, and the
 * tip is moved to the pressed icon's recorded position.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 按住图标时的提示：名称、等级、说明，显示在按住的图标处
    /// </summary>
    public class InfoTipDialog : MonoBehaviour
    {
        public Transform tip;
        public UILabel labName;
        public UILabel labLevel;
        public UILabel labDescription;

        protected void Show(string name, int level, string description)
        {
            Place();
            labName.text = name;
            // E.g. level 3 shows "Lv.3".
            labLevel.text = "Lv." + level;
            labDescription.text = description;
        }

        /// <summary>
        /// 提示移到按住的图标处
        /// </summary>
        protected void Place()
        {
            // With no recorded position, the tip keeps its last spot.
            if (UIInfo.ShowTipInfoPos != null)
                tip.position = UIInfo.ShowTipInfoPos.position;
        }
    }
}
