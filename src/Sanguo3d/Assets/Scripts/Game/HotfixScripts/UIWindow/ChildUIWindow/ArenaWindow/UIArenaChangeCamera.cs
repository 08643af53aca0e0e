/*
 * On click, moves the camera to the hero at heroIndex on the enemy or own side.
 */
using UnityEngine;
using Game;

namespace UI
{
    public class ArenaChangeCamera : MonoBehaviour
    {
        public bool isEnemy;
        public int heroIndex;
        void OnClick()
        {
            UIInterface.ChangeCameraTarget(heroIndex, isEnemy, false);
        }
    }
}
