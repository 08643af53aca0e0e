/*
 * Scrolls a UITexture's uvRect every frame. It interpolates between the two Vector4 values, read
 * as x, y, width and height, along a phase from 0 to 1 that wraps.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// UITexture的UV移动
    /// </summary>
    public class UIEffect_UITexture_UVMove : MonoBehaviour
    {
        public UITexture texture;

        public float speed = 1f;

        public Vector4 from = new Vector4(1f, 1f, 1f, 1f);
        public Vector4 to = new Vector4(-1f, -1f, 1f, 1f);

        private float _time = 0f;
        private Vector4 _now = new Vector4();

        void Update()
        {
            if (texture != null)
            {
                _time += Time.unscaledDeltaTime * speed;
                // Wraps the phase, so a speed of 1 gives one cycle per unscaled second. For
                // example, 1.2 becomes 0.2 and the rect jumps back near from.
                _time = Mathf.Repeat(_time, 1f);

                _now = Vector4.Lerp(from, to, _time);
                texture.uvRect = new Rect(_now.x, _now.y, _now.z, _now.w);
            }
        }
    }
}
