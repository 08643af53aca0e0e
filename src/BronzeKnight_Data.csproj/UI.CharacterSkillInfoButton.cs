/*
 * Holds a skill and an anchor transform, opens a skill tip dialog while the button is held down
 * and closes the dialog on release.
 */
using UnityEngine;
using Game;
using GameClient;
using XLua;

namespace UI
{
    public class CharacterSkillInfoButton : MonoBehaviour
    {
        public GameClient.SkillInfo info;
        public Transform pos;

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(GameClient.SkillInfo _info)
        {
            this.info = _info;
        }

        /// <summary>
        /// 打开提示
        /// </summary>
        void OnPress(bool isButtonDown)
        {
            if (isButtonDown)
            {
                // The tip reads its skill and position from static UIInfo fields, so both must be
                // set before ShowDialog opens it.
                UIInfo.ShowTipSkillInfo = info;
                UIInfo.ShowTipInfoPos = pos;

                DialogRootController.instance.ShowDialog(DialogType.SkillInfoTip, false);
            }
            else
            {
                DialogRootController.instance.CloseDialog();
            }

        }
    }
}
