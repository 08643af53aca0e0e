/*
 * Clicking this object forwards to the shared equipment dialog's product action.
 */
using UnityEngine;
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
