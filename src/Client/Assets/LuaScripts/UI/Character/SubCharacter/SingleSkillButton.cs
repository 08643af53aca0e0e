/*
 * On click, stores the shown hero's skill at skillIndex in UIInfo and opens the main-skill dialog.
 */
using GameClient;
using UnityEngine;
using XLua;

namespace UI {
public class SingleSkillButton : MonoBehaviour {

    public int skillIndex;

    public Transform tipPos;

    void OnClick()
    {
        UIInfo.ShowSkillInfo = UIInfo.ShowHeroInfo.Skills[skillIndex];
        //打开设置技能界面
        DialogRootController.instance.ShowDialog(DialogType.SetMainSkill);
    }
}
}
