/*
 * Forwards a click to the current equipment dialog's InfoButton.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class RuneStoneLeftButton : MonoBehaviour
    {
        void OnClick()
        {
            EquipmentDialog.instance.InfoButton();
        }
    }
}
