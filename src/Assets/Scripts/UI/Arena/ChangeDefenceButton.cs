/*
 * On click, sets the fight preparation class to arena defence, then opens the fight preparation
 * menu.
 */
using UnityEngine;

namespace UI
{
    public class ChangeDefenceButton : MonoBehaviour
    {
        void OnClick()
        {
            UIInfo.FightClass = FightPrepareClass.ArenaDefence;
            MenuRootController.instance.ShowMenu(MenuType.FightPrepare, false);
        }
    }
}
