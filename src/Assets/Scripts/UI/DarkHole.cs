/*
 * Records the viewport position of a world point, as seen by cam, together with a size. It also
 * moves the hole widget onto that world position and sets the widget's pixel size from the given
 * size.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 引导遮罩上的“洞”：把世界中的一点(由 cam 观察)换成视口坐标，洞口按 size 显示在那里
    /// </summary>
    public class DarkHole : MonoBehaviour
    {
        public Camera cam;

        /// <summary>
        /// 洞口的控件(位置与大小随目标变化)
        /// </summary>
        public UIWidget hole;

        /// <summary>
        /// 洞口中心(视口坐标)
        /// </summary>
        [System.NonSerialized]
        public Vector2 center;

        [System.NonSerialized]
        public Vector2 size;

        public void SetByWorld(Vector3 worldPos, Vector2 size)
        {
            // Viewport x and y run from 0 to 1 across the camera view; the depth z is dropped.
            Vector3 vp = cam.WorldToViewportPoint(worldPos);
            center = new Vector2(vp.x, vp.y);
            this.size = size;
            if (hole != null)
            {
                // The widget takes the world position itself, while center keeps the viewport
                // version.
                hole.transform.position = worldPos;
                // Widget sizes are ints, so 120.6 becomes 121.
                hole.width = Mathf.RoundToInt(size.x);
                hole.height = Mathf.RoundToInt(size.y);
            }
        }
    }
}
