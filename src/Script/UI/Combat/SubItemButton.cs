using UnityEngine;
using ProtoBuf;
using Protocol;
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
