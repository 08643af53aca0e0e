using GameClient;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 按住技能图标时的技能提示，显示在图标处
    /// </summary>
    public class SkillInfoTipDialog : MonoBehaviour
    {
        public Transform tip;
        public UILabel labName;
        public UILabel labLevel;
        public UILabel labDescription;

        void OnEnable()
        {
            BuffInfo info = UIInfo.ShowTipSkillInfo;
            if (info == null)
                return;
            if (UIInfo.ShowTipInfoPos != null)
                tip.position = UIInfo.ShowTipInfoPos.position;
            labName.text = info.Data.Name;
            labLevel.text = "Lv." + info.Level;
            labDescription.text = info.GetDescription();
        }
    }
}
