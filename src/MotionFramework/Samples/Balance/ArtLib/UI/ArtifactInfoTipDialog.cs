/*
 * Fills the artifact tip from UIInfo.ShowTipArtifactInfo each time the tip is enabled.
 */
using GameClient;

namespace UI
{
    /// <summary>
    /// 按住神器图标时的神器提示，显示在图标处
    /// </summary>
    public class ArtifactInfoTipDialog : InfoTipDialog
    {
        public CommonArtifactIcon icon;

        void OnEnable()
        {
            ArtifactInfo info = UIInfo.ShowTipArtifactInfo;
            // With nothing set, it returns early and keeps whatever was shown before.
            if (info == null)
                return;
            Place();
            icon.SetData(info);
            labName.text = info.Data.Name;
        }
    }
}
