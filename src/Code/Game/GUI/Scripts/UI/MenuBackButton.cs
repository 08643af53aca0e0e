/*
 * Handles a back click by first running cleanup tied to the current menu type and then returning
 * to the previous menu. The cleanup clears melee PVP room boards and players, disconnects from
 * Photon on the melee team screen, leaves an open world or guild boss, and hides adventure tips.
 * If the character board exists, its intro is shown. BackMenu runs last, after all the cleanup.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class MenuBackButton : MonoBehaviour
    {
        void OnClick()
        {
            if (CharacterBoard.instance != null)
            {
                CharacterBoard.instance.infoToggle.ShowIntro();
            }

            if (MainNGUIController.Instance.CurrentMenuType == MenuType.MeleePVPRoom)
            {
                MenuRootController.instance.ClearMenuBoards();
                FakeMeleePlayer.allPlayer.Clear();
            }

            if (MainNGUIController.Instance.CurrentMenuType == MenuType.MeleePVPTeam)
            {
                UIInfo.ShowMeleeInfo.DisconnectFromPhoton();
            }

            if (MainNGUIController.Instance.CurrentMenuType == MenuType.WorldBossInfo && UIInfo.ShowWorldBossInfo.IsOpening)
            {
                UIInfo.ShowWorldBossInfo.Leave(null);
            }

            if (MainNGUIController.Instance.CurrentMenuType == MenuType.GuildBoss && GuildBossBoard.BossInfo != null && GuildBossBoard.BossInfo.IsOpening)
            {
                GuildBossBoard.BossInfo.Leave(null);
            }

            if (MainNGUIController.Instance.CurrentMenuType == MenuType.Adventure)
            {
                AdventureBoard.instance.HideTipObjects();
            }

            MenuRootController.instance.BackMenu();
        }
    }
}
