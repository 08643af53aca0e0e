/*
 * Scales target toward maxScale and then toward targetScale, in the same way as the position
 * tween, and resets to initScale on disable.
 */
using UnityEngine;

namespace UI
{
    public class VictoryTweenScale : MonoBehaviour
    {
        public Transform target;
        public Vector3 initScale;
        public Vector3 maxScale;
        public Vector3 targetScale;
        public Vector3 speed;

        public float maxTime;
        public float palyTime;

        private int step = 0;

        private void Update()
        {
            if (step == 0)
            {
                target.localScale = Vector3.SmoothDamp(target.localScale, maxScale, ref speed, maxTime, 100000f, RealTime.deltaTime);
            }
            else if (step == 1)
            {
                target.localScale = Vector3.SmoothDamp(target.localScale, targetScale, ref speed, palyTime, 100000f, RealTime.deltaTime);
            }

            // Only growth on x is checked, so maxScale.x must be reached from below for the second
            // phase to start.
            if (target.localScale.x > maxScale.x - 0.01f)
            {
                step = 1;
            }
        }

        private void OnDisable()
        {
            target.localScale = initScale;
            step = 0;
        }
    }
}
