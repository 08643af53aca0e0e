/*
 * While pressed, opens the artifact tip dialog at tipPos by storing that position in UIInfo first;
 * releasing calls CloseDialog.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class ShowArtifactTip : MonoBehaviour
    {
        public Transform tipPos;

        private void OnPress(bool isButtonDown)
        {
            if (isButtonDown)//按下按键
            {
                UIInfo.ShowTipInfoPos = tipPos;
                DialogRootController.instance.ShowDialog(DialogType.ArtifactInfoTip, false);

            }
            else//抬起按键
            {
                DialogRootController.instance.CloseDialog();
            }
        }
    }
}
