/*
 * Shows one drop item through a CommonItemIcon. While the icon is pressed, it opens the item tip
 * dialog at posShowInfo for that item, and releasing calls CloseDialog. SetItemIconData must run
 * first so that data is set when the icon is pressed.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class DropItemIcon : MonoBehaviour
    {
        public CommonItemIcon itemIcon;
        public UILabel labItemName;
        public Transform posShowInfo;
        public ItemData data;//不为空

        /// <summary>
        /// 道具展示的外在图片就是 CommonItemIcon 
        /// </summary>
        /// <param name="_data"></param>
        public void SetItemIconData(ItemData _data, int _count = 0)
        {
            data = _data;
            itemIcon.SetItemIconData(data, _count, "[b]");
            // The name appears only when a nonzero count is given. It is hidden by setting alpha
            // to 0 rather than by deactivating the label.
            if (labItemName != null && _count != 0)
            {
                labItemName.text = _data.Name;
                labItemName.alpha = 1;
            }
            else if (labItemName != null)
            {
                labItemName.alpha = 0;
            }
        }

        private void OnPress(bool isButtonDown)
        {
            if (isButtonDown)//按下按键
            {
                // The tip position and the item are stored in UIInfo before the dialog opens,
                // because ShowDialog receives only the dialog type.
                UIInfo.ShowTipInfoPos = posShowInfo;
                UIInfo.ShowTipItemData = data;
                DialogRootController.instance.ShowDialog(DialogType.ItemInfoTip, false);

            }
            else//抬起按键
            {
                DialogRootController.instance.CloseDialog();
            }
        }
    }
}
