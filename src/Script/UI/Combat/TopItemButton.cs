/*
 * Holds an item slot's icon, toggle, item data and left arrow, but clicking sends only its index
 * to the shared equipment dialog.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class TopItemButton : MonoBehaviour
    {
        public int index;
        public CommonItemIcon itemIcon;
        public UIToggle togIcon;
        public ItemData data;
        public GameObject leftArrow;


        private void OnClick()
        {
            EquipmentDialog.instance.TopItemButton(index);
        }
    }
}
