/*
 * Scrolls one broadcast label leftward. Show fills in and reveals the text and starts playback.
 * Each LateUpdate then moves the item until it has gone its own width past x = 0. At that point
 * the label is hidden and the completion callback runs once.
 */
using System;
using GameClient;
using UnityEngine;

namespace UI
{
    public class BroadcastItem:MonoBehaviour
    {
        public UILabel labText;
        public float speedX = 100;
        public float maxWidth = 1200;
        public float rowGap = 10;
        private float speed = 0;
        private Action OnDone;
        public bool IsPlaying {get;protected set;}


        /// <summary>
        /// The label width plus rowGap, for example 300 + 10 = 310, is how far left of x = 0 the
        /// item must travel.
        /// </summary>
        public float width
        {
            get { return labText.width+rowGap; }
        }

        //设置自身坐标 第几行
        public void InitPos(int index)
        {
            // 坐标从0开始
            InitPos(new Vector3(index*maxWidth,0,0));
        }

        public void InitPos(Vector3 pos)
        {
            this.transform.localPosition = pos;
        }

        private void LateUpdate()
        {
            this.Move();
        }

        public void Show(string text, Action onDone)
        {
            labText.text = text;
            this.labText.alpha = 1;
            this.OnDone = onDone;
            IsPlaying = true;
        }

        private void Move()
        {
            if(IsPlaying)
            {
                // The target lies speedX beyond -width, so the item keeps close to full speed as
                // it crosses the end instead of easing to a stop. Speed is capped at speedX units
                // per second. It uses unscaled time, so the text still scrolls when Time.timeScale
                // is 0.
                if (this.transform.localPosition.x > -width)
                {
                    this.transform.localPosition = new Vector3(Mathf.SmoothDamp(this.transform.localPosition.x, -width - speedX,
                        ref speed, 0.1f, speedX, Time.unscaledDeltaTime), 0, 0);
                }
                else if (this.transform.localPosition.x != -width)
                {
                    // Once the item is past the end, it is set to -width, playback stops and the
                    // label is hidden before OnDone runs.
                    transform.SetLocalPositionX(-width);
                    IsPlaying = false;
                    this.labText.alpha = 0;
                    if (OnDone != null)
                    {
                        OnDone();
                    }
                }
            }
        }
    }
}
