/*
 * Each time it is enabled, fills the tip from UIInfo's held skill, taking the text from
 * GetDescription; with no skill, the old text stays.
 */
using GameClient;

namespace UI
{
    /// <summary>
    /// 按住技能图标时的技能提示
    /// </summary>
    public class SkillInfoTipDialog : InfoTipDialog
    {
        void OnEnable()
        {
            BuffInfo info = UIInfo.ShowTipSkillInfo;
            if (info != null)
                Show(info.Data.Name, info.Level, info.GetDescription());
        }
    }
}
