/*
 * A single floating tip line. It sets bold text and staggers its position, alpha and scale tweens
 * by its index so that several tips appear one after another. It destroys itself when disabled or
 * when OnFinish is called.
 */
using UnityEngine;

namespace UI
{
    public class ValueUpTipItem : MonoBehaviour
    {
        public UILabel labTip;
        public TweenAlpha tweAlpha;
        public TweenPosition twePosition;
        public TweenScale tweScale;

        private float oneTime = 0.5f;

        public void SetItemData(string _text, int _index)
        {
            labTip.text = "[b]" + _text;
            // Each index adds 0.5 s, and alpha and scale start 0.2 s after position. Index 2 gives
            // position 1.0 s and alpha and scale 1.2 s.
            tweAlpha.delay = (_index) * oneTime + 0.2f;
            tweAlpha.enabled = true;

            twePosition.delay = (_index) * oneTime;
            twePosition.enabled = true;

            tweScale.delay = (_index) * oneTime + 0.2f;
            tweScale.enabled = true;
        }

        public void OnDisable()
        {
            OnFinish();
        }

        /// <summary>
        /// 动画播完后销毁
        /// </summary>
        public void OnFinish()
        {
            Destroy(this.gameObject);
        }
    }
}
