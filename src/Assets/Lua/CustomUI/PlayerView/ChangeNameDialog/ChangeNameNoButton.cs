/*
 * Forwards a click to the open rename dialog's cancel handler.
 */
using UnityEngine;
using GameClient;
using UI;

namespace UI
{
    public class ChangeNameNoButton : MonoBehaviour
    {
        void OnClick()
        {
            ChangeNameDialog.instance.CancelChangeButton();
        }
    }
}
