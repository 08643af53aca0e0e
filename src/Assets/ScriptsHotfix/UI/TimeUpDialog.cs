/*
 * Three seconds after the time-up dialog is enabled, sets a timeout flag and opens a result menu.
 * MeleePVP uses its own result board flag and menu. Every other mode uses UIInfo.IsTimeOut and the
 * Defeat menu.
 */
using GameClient;
using UI;
using UnityEngine;

namespace UI
{
    public class TimeUpDialog : MonoBehaviour
    {

        void OnEnable()
        {
            // Invoke looks the method up by its name string, so renaming ShowDefeat breaks this
            // call silently.
            Invoke("ShowDefeat", 3);
        }

        public void ShowDefeat()
        {
            switch (Client.Game.Mode)
            {
                case GameClient.GameMode.MeleePVP:
                    // The flag is set before ShowMenu so the result board opened next can read it.
                    MeleePVPResultBoard.IsTimeOut = true;
                    MenuRootController.instance.ShowMenu(MenuType.MeleePVPResult, false,1);
                    break;
                default:
                    UIInfo.IsTimeOut = true;
                    MenuRootController.instance.ShowMenu(MenuType.Defeat, false,1);
                    break;
            }
        }
    }
}
