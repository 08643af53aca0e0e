/*
 * Forwards a click to the shared CDKeyInputDialog instance, which checks the code.
 */
using GameClient;
using UnityEngine;
namespace UI
{
    public class CDKeyButtonOK : MonoBehaviour
    {
        void OnClick()
        {
            CDKeyInputDialog.instance.CheckCDKey();
        }
    }
}
