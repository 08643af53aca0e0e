/*
 * Forwards a click on its object to the shared new-function tip dialog's CloseButton.
 */
using UnityEngine;

namespace UI
{
    public class NewFuncCloseButton : MonoBehaviour
    {
	
        void OnClick()
        {
            NewFuncTipDialog.instance.CloseButton();
        }
    }
}
