/*
 * While pressed, opens the item tip dialog at tipPos for the item held by the linked
 * CommonItemIcon, passing both through UIInfo; releasing calls CloseDialog.
 */
using UnityEngine;

namespace UI
{
    public class ShowTag : MonoBehaviour
    {
        public Transform tipPos;
        public CommonItemIcon icon;//Icon的data

        private void OnPress(bool isButtonDown)
        {
            if (isButtonDown)//按下按键
            {
                UIInfo.ShowTipInfoPos = tipPos;
                UIInfo.ShowTipItemData = icon.data;
                DialogRootController.instance.ShowDialog(DialogType.ItemInfoTip, false);

            }
            else//抬起按键
            {
                DialogRootController.instance.CloseDialog();
            }
        }
    }
}
