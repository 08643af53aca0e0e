/*
 * On click, asks the shared LoginManager to change the logged-in user.
 */
using GameClient;
using UnityEngine;
using XLua;

namespace UI
{
    public class ChangeIDButton : MonoBehaviour
    {
        private void OnClick()
        {
            LoginManager.Ins.ChangeUser();
        }
    }
}
