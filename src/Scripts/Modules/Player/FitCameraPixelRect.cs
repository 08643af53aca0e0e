/*
 * Sets the camera viewport once at Awake so the picture keeps targetAspect, with bars top and
 * bottom or left and right. It also reports whether the pointer falls on those bars.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 按目标宽高比调整相机的视口(上下或左右留黑边)
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class FitCameraPixelRect : MonoBehaviour
    {
        public float targetAspect = 16f / 9f;

        void Awake()
        {
            Camera cam = GetComponent<Camera>();
            float screenAspect = (float)Screen.width / Screen.height;
            float scale = screenAspect / targetAspect;
            // A screen narrower than the target gives a scale below 1: 4:3 gives 1.333 / 1.778 =
            // 0.75, so the view is 75% tall and starts 12.5% up.
            if (scale < 1f)
            {
                cam.rect = new Rect(0f, (1f - scale) / 2f, 1f, scale);
            }
            else
            {
                // A wider screen keeps full height: aspect 2.0 gives scale 1.125 and width 1 /
                // 1.125 ≈ 0.889, centered.
                float w = 1f / scale;
                cam.rect = new Rect((1f - w) / 2f, 0f, w, 1f);
            }
        }

        /// <summary>
        /// 当前输入位置是否在相机画面之外(黑边上)
        /// </summary>
        public static bool InputOutScreen(Camera cam)
        {
            return !cam.pixelRect.Contains(Input.mousePosition);
        }
    }
}
