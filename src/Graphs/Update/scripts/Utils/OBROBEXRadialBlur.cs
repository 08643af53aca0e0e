/*
 * Drives radial blur strength from a curve over time. A call to StartAnim or the static
 * StartAnimation sets the curve, duration, hold time, center and finish callback, then enables
 * Update. Update advances on scaled time and samples the curve until the duration ends. It then
 * holds the last value for disableTime. After that it sets strength to zero, disables itself and
 * invokes onFinish once.
 */
using System;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 相机径向模糊：强度按曲线随时间变化，结束后再保持 disableTime 秒关闭
    /// </summary>
    public class OBROBEXRadialBlur : MonoBehaviour
    {
        public static OBROBEXRadialBlur ins;

        public Vector2 center = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// 当前模糊强度
        /// </summary>
        public float strength;

        private AnimationCurve curve;
        private float time;
        private float disableTime;
        private float timer;
        private Action onFinish;

        void Awake()
        {
            ins = this;
            // Starts disabled, so strength stays at its default until an animation is requested.
            enabled = false;
        }

        /// <summary>
        /// Does nothing when no instance has woken up yet, so onFinish is not called in that case.
        /// </summary>
        public static void StartAnimation(AnimationCurve curve, float time, float disableTime, Action onFinish, Vector2 center)
        {
            if (ins != null)
            {
                ins.StartAnim(curve, time, disableTime, onFinish, center);
            }
        }

        public void StartAnim(AnimationCurve curve, float time, float disableTime, Action onFinish, Vector2 center)
        {
            this.curve = curve;
            this.time = time;
            this.disableTime = disableTime;
            this.onFinish = onFinish;
            this.center = center;
            timer = 0f;
            enabled = true;
        }

        void Update()
        {
            timer += Time.deltaTime;
            // For example, with time 0.5 and disableTime 0.2, the curve drives strength until 0.5
            // s. Strength then keeps the last sampled value until 0.7 s, when it drops to 0 and
            // onFinish runs.
            if (timer <= time)
            {
                // The fraction never exceeds 1 here because timer is at most time.
                strength = curve.Evaluate(timer / time);
            }
            else if (timer >= time + disableTime)
            {
                strength = 0f;
                enabled = false;
                if (onFinish != null)
                {
                    onFinish();
                }
            }
        }
    }
}
