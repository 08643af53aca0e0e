using GameClient;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 按住神器图标时的神器提示，显示在图标处
    /// </summary>
    public class ArtifactInfoTipDialog : MonoBehaviour
    {
        public Transform tip;
        public CommonArtifactIcon icon;
        public UILabel labName;

        void OnEnable()
        {
            ArtifactInfo info = UIInfo.ShowTipArtifactInfo;
            if (info == null)
                return;
            if (UIInfo.ShowTipInfoPos != null)
                tip.position = UIInfo.ShowTipInfoPos.position;
            icon.SetData(info);
            labName.text = info.Data.Name;
        }
    }
}
