/*
 * Skill icon that shows a skill tip while held. On press it stores the anchor and the skill set
 * through UpdateInfo in UIInfo, then opens the skill tip dialog; on release it calls CloseDialog.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class SkillItemIcon : MonoBehaviour
    {
        public UISprite sprite;
        //点击后打开信息提醒面板，位置要给在transform，作为参考
        //出现在它的上面，（因为暂时不能上下自适应，所以先设置在它上面，技能上面）
        public Transform posShowInfo;
        public SkillInfo info;

        public void UpdateInfo(SkillInfo info)
        {
            this.info = info;
        }

        void OnPress(bool isButtonDown)
        {
            //打开属性面板
            //关闭属性面板（松开）
            if (isButtonDown)
            {
                UIInfo.ShowTipInfoPos = posShowInfo;
                UIInfo.ShowTipSkillInfo = info;
                DialogRootController.instance.ShowDialog(DialogType.SkillInfoTip);
            }
            else
            {
                DialogRootController.instance.CloseDialog();
            }
        }
    }
}
