/*
 * On click, runs LoadRootController's ActionOK callback when one is set, then returns to the login
 * menu.
 */
using UnityEngine;
using XLua;

namespace UI
{
    public class LoadBackButton : MonoBehaviour
    {
        private void OnClick()
        {
            if(LoadRootController.instance.ActionOK != null) LoadRootController.instance.ActionOK();
            UpdateUIManager.ShowLoginMenu();
        }
    }
}
