using UnityEngine;
using ProtoBuf;
using Protocol;
using GameClient;

namespace UI
{
    public class RuneStoneRightButton : MonoBehaviour
    {
        private void OnClick()
        {
            EquipmentDialog.instance.ProductButton();
        }
    }
}
