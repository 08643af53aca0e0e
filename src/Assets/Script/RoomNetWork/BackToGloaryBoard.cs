/*
 * Clicking calls the main UI controller's ExitGame with the Back type.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class BackToGloaryBoard : MonoBehaviour
    {
        void OnClick()
        {
			MainNGUIController.Instance.ExitGame(UIBackType.Back, null);
        }
    }
}
