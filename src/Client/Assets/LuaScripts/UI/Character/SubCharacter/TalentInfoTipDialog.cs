using GameClient;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 按住天赋图标时的天赋提示，显示在图标处
    /// </summary>
    public class TalentInfoTipDialog : MonoBehaviour
    {
        public Transform tip;
        public UILabel labName;
        public UILabel labLevel;
        public UILabel labDescription;

        void OnEnable()
        {
            TalentInfo info = UIInfo.ShowTipTalentInfo;
            if (info == null)
                return;
            if (UIInfo.ShowTipInfoPos != null)
                tip.position = UIInfo.ShowTipInfoPos.position;
            labName.text = info.Data.Name;
            labLevel.text = "Lv." + info.Level;
            labDescription.text = info.Data.Description;
        }
    }
}
