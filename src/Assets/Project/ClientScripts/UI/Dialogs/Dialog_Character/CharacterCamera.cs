/*
 * Fits sourceCamera into the screen rectangle marked by the topLeft and bottomRight transforms, as
 * seen through the main UI camera. Both points are turned into viewport fractions, and the
 * orthographic size is scaled by the height fraction, so fullSize covers the whole rectangle.
 * Example: corners at screen (100,600) and (500,200) on a 1000×800 screen give rect (0.1, 0.25,
 * 0.4, 0.5) and size fullSize × 0.5.
 */
using UnityEngine;

namespace UI
{

    /// <summary>
    /// 摄影机动态控制
    /// </summary>
    [ExecuteInEditMode]
    public class CharacterCamera : MonoBehaviour
    {

        public Camera sourceCamera;

        public Transform topLeft;

        public Transform bottomRight;

        /// <summary>
        /// 完整矩阵高度大小所对应的orthographicSize值
        /// </summary>
        public float fullSize = 1;

        void OnEnable()
        {
            SetCamera();
        }

        /// <summary>
        /// 设置摄像机参数，在编辑器模式下执行
        /// </summary>
        void SetCamera()
        {
            // Skips all work unless both corner markers are set and the main UI camera has a
            // Camera component.
            if (this.topLeft != null && this.bottomRight != null && MainNGUICamera.instance.GetComponent<Camera>() != null)
            {
                Vector3 posTopLeft = MainNGUICamera.instance.GetComponent<Camera>().WorldToScreenPoint(this.topLeft.position);
                Vector3 posBottomRight = MainNGUICamera.instance.GetComponent<Camera>().WorldToScreenPoint(this.bottomRight.position);

                Rect newRect = new Rect(
                        posTopLeft.x / Screen.width,
                        posBottomRight.y / Screen.height,
                        (posBottomRight.x - posTopLeft.x) / Screen.width,
                        (posTopLeft.y - posBottomRight.y) / Screen.height
                    );
                float newSize = fullSize * newRect.height;

                // The camera is written only when the new values differ from the current ones.
                if (newRect != sourceCamera.rect)
                {
                    sourceCamera.rect = newRect;
                }
                if (sourceCamera.orthographicSize != newSize)
                {
                    sourceCamera.orthographicSize = newSize;
                }
            }
        }
    }

}
