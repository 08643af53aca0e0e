/*
 * Scales from the localScale seen at Start toward TargetScale along Curve over TotalTime.
 * OnDisable restores the starting scale and resets the timer.
 */
using UnityEngine;

namespace Game
{
    public class SimpleScale : MonoBehaviour
    {

        public Vector3 TargetScale;
        public AnimationCurve Curve;
        public float TotalTime;
        private Vector3 startingScale;
        private float usedTime;

        void OnDisable()
        {
            usedTime = 0;
            transform.localScale = startingScale;
        }

        // Use this for initialization
        void Start()
        {
            // The starting scale is taken only here, so a later enable goes back to this first
            // value.
            startingScale = transform.localScale;
        }

        // Update is called once per frame
        void Update()
        {
            // Because the time advances before the curve is read and the test uses <=, the last
            // step can read the curve a little past 1.
            if (usedTime <= TotalTime)
            {
                usedTime += Time.deltaTime;
                transform.localScale = startingScale + (TargetScale - startingScale) * Curve.Evaluate(usedTime / TotalTime);
            }
        }
    }
}
