/*
 * Passes a click on this button to the buy-count action of the level info dialog, reached through
 * its static instance.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class BuyResetEliteButton : MonoBehaviour
    {
        private void OnClick()  //购买自身
        {
            GameLevelInfoDialog.instance.BuyCountButton();
        }
    }
}
