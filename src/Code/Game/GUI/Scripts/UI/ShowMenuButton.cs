/*
 * On click, opens the configured menu type through MenuRootController, passing isChangeStack.
 */
using UnityEngine;

namespace UI
{
    public class ShowMenuButton : MonoBehaviour
    {
        public MenuType type;
        public bool isChangeStack;

        void OnClick()
        {
            MenuRootController.instance.ShowMenu(type, isChangeStack);
        }
    }
}
