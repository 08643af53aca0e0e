/*
 * On click, calls ChangeWatchTarget with null.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class PVPChangeViewButton : MonoBehaviour
    {
        private void OnClick()
        {
            Game.UIInterface.ChangeWatchTarget(null);
        }
    }
}
