/*
 * Animates a level bar where the integer part of a float level is the level and its fraction is
 * the bar fill. SetTarget sets a goal, and Update eases nowLv toward it with SmoothDamp. It fires
 * onLvUp when the integer part rises and onDone when the target is reached. The first SetTarget
 * after enabling calls Init instead, which jumps straight to the value. OnDisable clears that
 * state.
 */
using System;
using UnityEngine;

namespace UI
{
    public class CommonExpBar : MonoBehaviour
    {
        public UIProgressBar bar;

        public float lastLv = 1f;
        public float nowLv = 1f;
        public float targetLv = 1f;

        public float animationTime = 0.1f;
        public Action onLvUp;
        public Action onDone;

        private float refSpeed;
        private float targetExp;
        private bool isInit;
        private void OnDisable()
        {
            isInit = false;
            lastLv = nowLv = targetLv = 1f;
        }

        public void Init(float _lv = 1f, float _exp = 0f, float _time = 0.1f)
        {
            isInit = true;
            targetExp = _exp;    
            lastLv = nowLv = targetLv = _lv;
            animationTime = _time;
            bar.value = _exp;
        }

        public void SetTarget(float _lv, float _exp)
        {
            if (!this.gameObject.activeInHierarchy)
                return;

            if (!isInit)
                Init(_lv, _exp, 0.1f);
            else 
            {
                targetLv = _lv;
                targetExp = _exp;
            }
        } 

        void Update()
        {
            if (nowLv != targetLv)
            {
                lastLv = nowLv;
                nowLv = Mathf.SmoothDamp(nowLv, targetLv, ref refSpeed, animationTime);
                // SmoothDamp approaches the target slowly near the end, so the value snaps once it
                // is within 0.01. For example, 2.995 heading to 3 becomes 3 and onDone fires.
                if (Mathf.Abs(nowLv - targetLv) < 0.01f)
                {
                    nowLv = targetLv;
                    
                    if (onDone != null)
                        onDone();
                }
               
                // This compares integer parts, for example 2.9 to 3.1. It fires at most once per
                // frame, so crossing two levels in one frame raises onLvUp only once.
                if ((int)lastLv < (int)nowLv && onLvUp != null)
                    onLvUp();

                // At a whole-number target such as 3.0, nowLv % 1 gives 0. A targetExp of exactly
                // 1 keeps the bar full instead.
                bar.value = targetExp == 1f && nowLv == targetLv ? 1f : nowLv % 1;
            }
        }
    }
}
