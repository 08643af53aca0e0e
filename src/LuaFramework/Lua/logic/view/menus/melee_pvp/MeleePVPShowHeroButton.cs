/*
 * Opens the fight list dialog for the local player's melee heroes, clearing ShowPVPPlayer so no
 * other player is attached.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class MeleePVPShowHeroButton : MonoBehaviour
    {
        private void OnClick()
        {
            UIInfo.ShowPVPPlayer = null;
            UIInfo.ShowPVPHeros = Client.Melee.GetAllMeleeHero();
            DialogRootController.instance.ShowDialog(DialogType.MeleePVPFightList, false);
        }
    }
}
