/*
 * Pulses the coin icon's scale along a curve after each Collect call, and publishes itself and its
 * world position through static fields for other code.
 */
namespace UI
{
    using UnityEngine;
    using XLua;

    public class CoinIcon : MonoBehaviour
    {
        public static Vector3 pos;
        public static CoinIcon ins;
        public float time;
        private float timer;
        public AnimationCurve scaleCurve;

        private void Awake()
        {
            ins = this;
            // Starting the timer at its end value keeps the icon idle until the first Collect.
            this.timer = this.time;
        }

        public void Collect()
        {
            this.timer = 0f;
        }

        private void Start()
        {
            pos = base.transform.position;
        }

        private void Update()
        {
            if (this.timer < this.time)
            {
                this.timer += Time.deltaTime;
                base.transform.SetUniformLocalScale(this.scaleCurve.Evaluate(this.timer / this.time));
            }
        }
    }
}
