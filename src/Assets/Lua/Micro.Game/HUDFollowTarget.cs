/*
 * Each LateUpdate places this object over a world target. It converts the target's position plus
 * offset to viewport coordinates with the game camera, then back to world space with the UI camera
 * found for this object's layer.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// HUD 跟随世界中的目标：把目标的视口位置换算到 HUD 所在的 UI 相机
    /// </summary>
    public class HUDFollowTarget : MonoBehaviour
    {
        public Transform target;

        /// <summary>
        /// 目标上方的世界偏移
        /// </summary>
        public Vector3 offset;

        public Camera gameCamera;
        public Camera uiCamera;

        void LateUpdate()
        {
            if (target == null)
            {
                return;
            }
            if (gameCamera == null)
            {
                gameCamera = LTHCamera.instance != null ? LTHCamera.instance.Cam : Camera.main;
            }
            if (uiCamera == null)
            {
                uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
            }
            if (gameCamera == null || uiCamera == null)
            {
                return;
            }
            // Viewport coordinates do not depend on the camera, so a target at the centre of the
            // game view lands at the centre of the UI camera's view.
            Vector3 pos = gameCamera.WorldToViewportPoint(target.position + offset);
            pos = uiCamera.ViewportToWorldPoint(pos);
            pos.z = 0f;
            transform.position = pos;
        }
    }
}
