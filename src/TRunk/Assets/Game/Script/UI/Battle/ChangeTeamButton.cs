/*
 * Switches the battle preparation mode to Adventure and opens the fight preparation menu when
 * clicked.
 */
using UnityEngine;
using Game;

namespace UI
{
    public class ChangeTeamButton : MonoBehaviour
    {
        private void OnClick()
        {
            UIInfo.FightClass = FightPrepareClass.Adventure;
            MenuRootController.instance.ShowMenu(MenuType.FightPrepare);
        }
    }

}
