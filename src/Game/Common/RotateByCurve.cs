/*
 * For TotalTime seconds after being enabled, spins the object in local space at a rate in degrees
 * per second read from a curve. The rate comes either from one Curve times Scale on all three
 * axes, or from XYZ per axis. OnEnable stores the rotation and resets the timer, and OnDisable
 * puts that rotation back.
 */
using UnityEngine;

namespace Game
{
    public class RotateByCurve : MonoBehaviour
    {
        public bool useOneForAll = true;

        [HeavyDutyInspector.HideConditional("useOneForAll",true)]
        public AnimationCurve Curve;
        [HeavyDutyInspector.HideConditional("useOneForAll", true)]
        public float Scale;

        [Tooltip("勾选UseOneForAll的时候XYZ是无效的")]
        public XYZCurveScale XYZ;

        public float TotalTime;

        private float usedTime;

        private Quaternion originQua;

        void OnEnable()
        {
            usedTime = 0;
            originQua = transform.localRotation;
        }

        void OnDisable()
        {
            transform.localRotation = originQua;
        }

        // Update is called once per frame
        void Update()
        {
            if (useOneForAll)
            {
                // Once the time is up the object stops turning and keeps its last rotation.
                if (usedTime < TotalTime)
                {
                    usedTime += Time.deltaTime;
                    // For example, a curve value of 0.5 and Scale 180 give 90 degrees per second
                    // on each axis. That is multiplied by deltaTime for this frame.
                    Vector3 vector = Vector3.one * Curve.Evaluate(usedTime / TotalTime) * Scale;
                    transform.Rotate(vector * Time.deltaTime, Space.Self);
                }
            }
            else
            {
                if (usedTime < TotalTime)
                {
                    usedTime += Time.deltaTime;
                    // XYZ gives a per-axis rate for the same normalized time, also scaled by
                    // deltaTime.
                    transform.Rotate(XYZ.Evaluate(usedTime / TotalTime) * Time.deltaTime, Space.Self);
                }
            }
        }
    }
}
