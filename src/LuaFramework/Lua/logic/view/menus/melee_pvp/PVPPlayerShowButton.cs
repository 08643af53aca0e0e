/*
 * Holds one player's heroes and player data, filled by the score list item. On click, it publishes
 * both through UIInfo, then opens the fight list dialog.
 */
using GameClient;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class PVPPlayerShowButton : MonoBehaviour
    {
        public List<HeroInfo> heros;
        public FakeMeleePlayer player;

        private void OnClick()
        {
            UIInfo.ShowPVPHeros = heros;
            UIInfo.ShowPVPPlayer = player;
            DialogRootController.instance.ShowDialog(DialogType.MeleePVPFightList, false);
        }
    }
}
