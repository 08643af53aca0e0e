/*
 * On click, asks DialogRootController to show the dialog of the configured type.
 */
using UnityEngine;

namespace UI
{
    public class ShowDialogButton : MonoBehaviour
    {
        public DialogType type;

        void OnClick()
        {
            DialogRootController.instance.ShowDialog(type, false);
        }
    }
}
