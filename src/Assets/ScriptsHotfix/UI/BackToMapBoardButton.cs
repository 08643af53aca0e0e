/*
 * Returns from the game to the map board through ExitGame with Back.
 */
using UI;
using UnityEngine;

namespace UI
{
    public class BackToMapBoardButton : MonoBehaviour
    {
        void OnClick()
        {
            MainNGUIController.Instance.ExitGame(UIBackType.Back, null);
        }
    }
}
