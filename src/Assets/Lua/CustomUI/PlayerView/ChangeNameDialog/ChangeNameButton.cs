/*
 * Opens the change-name dialog when this object is clicked.
 */
using UnityEngine;
using GameClient;
using UI;

namespace UI
{
    public class ChangeNameButton : MonoBehaviour
    {
        void OnClick()
        {
            DialogRootController.instance.ShowDialog(DialogType.ChangeName, false);
        }
    }
}
