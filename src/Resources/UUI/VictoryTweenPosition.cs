/*
 * Moves target in two phases, first toward maxPos and then toward targetPos, so it can overshoot
 * and settle back. Each phase is smoothed with its own time, using RealTime.deltaTime. OnDisable
 * puts target back at initPos and restarts from the first phase.
 */
using UnityEngine;

namespace UI
{
    public class VictoryTweenPosition : MonoBehaviour
    {
        public Transform target;
        public Vector3 initPos;
        public Vector3 maxPos;
        public Vector3 targetPos;
        public Vector3 speed;

        public float maxTime;
        public float palyTime;

        private int step = 0;

        private void Update()
        {
            if (step == 0)
            {
                // The very large maximum speed leaves the motion limited only by the smoothing
                // time.
                target.localPosition = Vector3.SmoothDamp(target.localPosition, maxPos, ref speed, maxTime, 100000f, RealTime.deltaTime);
            }
            else if (step == 1)
            {
                target.localPosition = Vector3.SmoothDamp(target.localPosition, targetPos, ref speed, palyTime, 100000f, RealTime.deltaTime);
            }

            // The direction comes from comparing targetPos with initPos on each axis. With
            // initPos.x 0, maxPos.x 120 and targetPos.x 100, the phase switches once x passes
            // 119.99 and stays 1 until OnDisable.
            if (target.localPosition.x > maxPos.x - 0.01f && targetPos.x > initPos.x)
            {
                step = 1;
            }
            else if (target.localPosition.x < maxPos.x + 0.01f && targetPos.x < initPos.x)
            {
                step = 1;
            }
            else if (target.localPosition.y > maxPos.y - 0.01f && targetPos.y > initPos.y)
            {
                step = 1;
            }
            else if (target.localPosition.y < maxPos.y + 0.01f && targetPos.y < initPos.y)
            {
                step = 1;
            }
        }

        private void OnDisable()
        {
            target.localPosition = initPos;
            step = 0;
        }
    }
}
