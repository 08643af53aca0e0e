/*
 * Scales the object uniformly by the curve evaluated at elapsed time over time, and restarts from
 * the stored scale each time the object is enabled.
 */
using UnityEngine;

namespace Game
{
	public class ScaleByCurve : MonoBehaviour
    {
        public AnimationCurve curve;
        public float time;
        float timer = 0;
        Vector3 originScale;
        bool effect = false;
        void Start()
        {
            originScale = transform.localScale;
        }
        void OnEnable()
        {
            timer = 0f;
            transform.localScale = originScale;
        }
        void Update()
        {
            timer += Time.deltaTime;
            // At time 2 and 1 second elapsed, the curve is sampled at 0.5. Past time, the value
            // depends on the curve's wrap mode.
            transform.SetUniformLocalScale(curve.Evaluate(timer / time));
        }
	}
}
