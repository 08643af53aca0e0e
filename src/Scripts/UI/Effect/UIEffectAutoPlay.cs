/*
 * Restarts every tweener in tweeners from its beginning each time the object is enabled. On
 * disable it rewinds and disables them and hides the object, so the effect replays from the start
 * on the next activation.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// UI特效自动播放
    /// </summary>
    public class UIEffectAutoPlay : MonoBehaviour
    {
        public UITweener[] tweeners;

        void OnEnable()
        {
            foreach (var one in tweeners)
            {
                one.ResetToBeginning();
                one.PlayForward();
            }
        }

        void OnDisable()
        {
            Finish();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        private void Finish()
        {
            foreach (var one in tweeners)
            {
                one.ResetToBeginning();
                one.enabled = false;
            }

            // OnDisable can run because a parent was hidden while this object stays active itself,
            // and in that case the object is hidden too.
            if (this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 动画播放完成调用
        /// </summary>
        public void OnFinish()
        {
            this.gameObject.SetActive(false);
        }
    }
}
