/*
 * One-shot trigger that closes its doors the first time the player enters it after being enabled,
 * then reports the passage to the campaign mode.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 英雄穿过门后关门，并通知关卡模式进入下一个区域
    /// </summary>
    public class DoorCloseTrigger : MonoBehaviour
    {
        /// <summary>
        /// 门的导航区域号(通过后敌人不能再穿过这道门)
        /// </summary>
        public int doorMask;

        /// <summary>
        /// 门后区域的波次
        /// </summary>
        public int waveCount;

        public Door[] doors;

        private bool passed;

        void OnEnable()
        {
            // Re-enabling the object re-arms the trigger.
            passed = false;
        }

        void OnTriggerEnter(Collider other)
        {
            // Only the first player contact counts; later contacts and non-player colliders are
            // ignored.
            if (passed || !other.CompareTag(LayerManager.ins.playerTag))
            {
                return;
            }
            passed = true;
            foreach (Door door in doors)
            {
                door.Close();
            }
            // Outside a campaign mode the doors still close, but no wave advance is reported.
            if (GameModeCampaign.Ins != null)
            {
                GameModeCampaign.Ins.OnPassDoor(waveCount, this);
            }
        }
    }
}
