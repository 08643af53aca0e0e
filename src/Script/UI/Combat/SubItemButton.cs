/*
 * When clicked, it passes its inspector-set index to the equipment dialog's sub-item handler.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class SubItemButton : MonoBehaviour
    {
        public int index;

        private void OnClick()
        {
            EquipmentDialog.instance.SubItemButton(index);
        }
    }
}
