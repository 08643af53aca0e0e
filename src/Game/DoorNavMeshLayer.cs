/*
 * Groups one door's navmesh area, its two close triggers and its doors; OpenDoor only opens the
 * doors and leaves the triggers alone.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 门所在的导航区域：开门后角色的 areaMask 加上 doorNavMeshLayer 才能通过；两侧各有一个关门触发器
    /// </summary>
    public class DoorNavMeshLayer : MonoBehaviour
    {
        /// <summary>
        /// 门的导航区域号
        /// </summary>
        public int doorNavMeshLayer;

        /// <summary>
        /// One trigger sits on each side of the door, so the door closes whichever way the hero
        /// crosses.
        /// </summary>
        public DoorCloseTrigger leftTrigger;
        public DoorCloseTrigger rightTrigger;

        public Door[] doors;

        public void OpenDoor()
        {
            foreach (Door door in doors)
            {
                door.Open();
            }
        }
    }
}
