/*
 * On click, tells the shared LoadRootController to close the current load panel.
 */
using UnityEngine;
using XLua;

namespace UI
{
    public class CloseLoadButton : MonoBehaviour
    {
        private void OnClick()
        {
            LoadRootController.instance.CloseLoad();
        }
    }
}
