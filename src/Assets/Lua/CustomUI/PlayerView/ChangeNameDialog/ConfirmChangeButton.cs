/*
 * Forwards a click to the open rename dialog's confirm handler.
 */
using UnityEngine;
using GameClient;
using UI;

namespace UI
{
    public class ConfirmChangeButton : MonoBehaviour
    {
        void OnClick()
        {
            ChangeNameDialog.instance.ChangeNameButton();
        }
    }
}
