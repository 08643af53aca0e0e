/*
 * Runs a countdown that advances the story on its own. CountDown starts it at sendTime seconds
 * with a visible number, or at audioTime with the skip-audio panel while guide audio plays. Update
 * counts down only when no guide audio is playing, and when the timer reaches zero it hides both
 * and sends msg to target. A click or CancelSendMsg zeroes the timer and hides both, so nothing is
 * sent.
 */
using UnityEngine;
using GameClient;
using Tutorial;

namespace UI
{
    public class StoryLateSendMsg : MonoBehaviour
    {
        public float sendTime = 10;                                     // 等待的时间
        public float audioTime = 1;                                     // 音频文件播放等待时间
        public float perTime = 1;
        public string msg = "OnClick";                                  // 发送的消息
        public GameObject target;                                        // 显示倒计时数字面板
        public GameObject goAudio;                                      // 显示跳过音频的面板
        public UILabel labCount;                                         // 倒计时式拉拉
        /// <summary>
        /// Seconds left; once it is at or below zero, Update sends only while the label or panel is
        /// still showing.
        /// </summary>
        private float timeCount = 10;

        private bool showAuido                                          // 显示取消自动点击
        {
            get { return goAudio == null ? false : goAudio.activeSelf; }
            set
            {
                if (goAudio != null)
                {
                    goAudio.SetActive(value);
                }
            }
        }
        
        void OnDisable()
        {
            labCount.alpha = 0;
            timeCount = 0;
        }

        public void CountDown()
        {
            // A disabled component hides the number and does not start the timer.
            if (!this.enabled)
            {
                labCount.alpha = 0;
                return;
            }
            if (!AudioController.Instance.IsGuideAudioPlay)         ///音频教程只显示跳过提示，不显示倒计时
            {
                timeCount = sendTime;
                labCount.text = timeCount.ToString();
                labCount.alpha = 1;
                showAuido = false;
            }
            else
            {
                timeCount = audioTime;
                labCount.alpha = 0;
                showAuido = true;
            }
        }

        public void CancelSendMsg()
        {
            labCount.alpha = 0;
            timeCount = 0;
            showAuido = false;
        }

        void Update()
        {
            if (!AudioController.Instance.IsGuideAudioPlay)
            {
                if (timeCount > 0)
                {
                    // perTime sets the speed, and unscaled time keeps the countdown running when
                    // the game's time scale is zero; 2.3 seconds left shows as 3.
                    timeCount -= perTime * Time.unscaledDeltaTime;
                    labCount.text = Mathf.Ceil(timeCount).ToString();
                }
                else
                {
                    // Hiding the label and panel just before sending makes this branch run once
                    // per CountDown, since later frames find both hidden.
                    if (labCount.alpha > 0 || showAuido)
                    {
                        labCount.text = string.Empty;
                        labCount.alpha = 0;
                        showAuido = false;
                        target.SendMessage(msg);
                    }
                }
            }
        }

        void OnClick()
        {
            CancelSendMsg();
        }
    }
}
