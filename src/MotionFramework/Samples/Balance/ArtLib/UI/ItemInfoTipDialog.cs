/*
 * Positions and fills the item tip from UIInfo values each time it is enabled.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 道具提示：显示UIInfo.ShowTipItemData，位于UIInfo.ShowTipInfoPos处（为空时居中）
    /// </summary>
    public class ItemInfoTipDialog : MonoBehaviour
    {
        public CommonItemIcon itemIcon;
        public UILabel labDescription;

        private void OnEnable()
        {
            ItemData data = UIInfo.ShowTipItemData;
            if (UIInfo.ShowTipInfoPos != null)
            {
                // Copies the anchor's world position; the fallback uses local zero, the center of
                // the parent.
                transform.position = UIInfo.ShowTipInfoPos.position;
            }
            else
            {
                transform.localPosition = Vector3.zero;
            }
            itemIcon.SetItemIconData(data);
            labDescription.text = data.Description;
        }
    }
}
