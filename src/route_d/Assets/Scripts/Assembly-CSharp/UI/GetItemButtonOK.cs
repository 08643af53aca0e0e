/*
 * Forwards a click on this OK button to the active item dialog.
 */
using UnityEngine;

namespace UI
{
    public class GetItemButtonOK : MonoBehaviour
    {
        void OnClick()
        {
            GetItemDialog.instance.GetItemDialogButtonOK();
        }
    }

}
