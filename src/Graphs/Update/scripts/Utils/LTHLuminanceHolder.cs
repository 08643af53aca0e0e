/*
 * Plays a brightness animation. StartAnim stores a curve and a duration and enables the component.
 * Each frame, Update samples the curve at the elapsed fraction and writes the result into
 * luminance. The component then disables itself at the end.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 画面亮度动画(战斗失败时变暗)：亮度按曲线随时间变化
    /// </summary>
    public class LTHLuminanceHolder : MonoBehaviour
    {
        public static LTHLuminanceHolder ins;

        /// <summary>
        /// 当前亮度(1 为原始亮度)
        /// </summary>
        public float luminance = 1f;

        private AnimationCurve curve;
        private float time;
        private float timer;
        private bool useTimeScale;

        void Awake()
        {
            ins = this;
            // Stays off until StartAnim, so Update does not read a null curve.
            enabled = false;
        }

        /// <summary>
        /// 开始亮度动画；useTimeScale 为 false 时不受慢动作影响
        /// </summary>
        public void StartAnim(AnimationCurve curve, float time, bool useTimeScale)
        {
            this.curve = curve;
            this.time = time;
            this.useTimeScale = useTimeScale;
            timer = 0f;
            enabled = true;
        }

        void Update()
        {
            timer += useTimeScale ? Time.deltaTime : Time.unscaledDeltaTime;
            // The fraction is clamped to 0..1; with time 2 and timer 1 the curve is read at 0.5.
            // On the last frame it is read at 1, and luminance keeps that value after the
            // component stops.
            luminance = curve.Evaluate(Mathf.Clamp01(timer / time));
            if (timer >= time)
            {
                enabled = false;
            }
        }
    }
}
