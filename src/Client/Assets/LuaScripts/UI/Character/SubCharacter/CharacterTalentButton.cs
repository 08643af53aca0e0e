/*
 * While the button is held, shows a tip for this button's talent. On press it stores the talent
 * and the anchor in UIInfo and opens the talent tip dialog; on release it calls CloseDialog.
 */
using GameClient;
using UnityEngine;
using XLua;

namespace UI {
    public class CharacterTalentButton : MonoBehaviour
    {

        public TalentInfo info;
        public Transform pos;

        void OnPress(bool isButtonDown)
        {
            //打开属性面板
            //关闭属性面板（松开）
            if (isButtonDown)
            {
                UIInfo.ShowTipTalentInfo = info;
                UIInfo.ShowTipInfoPos = pos;
                DialogRootController.instance.ShowDialog(DialogType.TalentInfoTip);
            }
            else
            {
                DialogRootController.instance.CloseDialog();
            }
        }
    }
}
