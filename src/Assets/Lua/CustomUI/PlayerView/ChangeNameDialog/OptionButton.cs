/*
 * Opens the options dialog when this object is clicked.
 */
using UnityEngine;
using GameClient;
using Game;

namespace UI
{
    public class OptionButton : MonoBehaviour
    {
        void OnClick()
        {
            DialogRootController.instance.ShowDialog(DialogType.Option, false);
        }
    }
}
