/*
 * Turns the trial map wheel so that a chosen item faces front, with no animation.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 试炼地图转盘：把指定项转到正前方
    /// </summary>
    public class TrialsRotateController : MonoBehaviour
    {
        /// <summary>
        /// 立即（无动画）转到该项
        /// </summary>
        public void ShowItemImmediately(RotateItem item)
        {
            if (item == null)
                return;
            // Rotates about Z by the negated item angle, so an item placed at 90 degrees turns the
            // wheel to -90.
            transform.localRotation = Quaternion.Euler(0f, 0f, -item.angle);
        }
    }
}
