/*
 * Each time it is enabled, fills the tip from UIInfo's held talent and its table description; with
 * no talent, the old text stays.
 */
using GameClient;

namespace UI
{
    /// <summary>
    /// 按住天赋图标时的天赋提示
    /// </summary>
    public class TalentInfoTipDialog : InfoTipDialog
    {
        void OnEnable()
        {
            TalentInfo info = UIInfo.ShowTipTalentInfo;
            if (info != null)
                Show(info.Data.Name, info.Level, info.Data.Description);
        }
    }
}
