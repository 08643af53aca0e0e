/*
 * Shows a tip label that fades out and then deactivates its object after 2.5 seconds. Alpha tracks
 * the remaining time clamped to 0..1, so the label stays opaque for 1.5 seconds and fades over the
 * last second.
 */
using UnityEngine;

namespace UI
{
    public class TipDialog : MonoBehaviour
    {
        public UILabel labTipText;

        float showTime = 2.5f;
        Color iColor = Color.white;

        void Update()
        {
            if (showTime > 0)
            {
                showTime -= Time.deltaTime;
                iColor.a = Mathf.Clamp01(showTime);
                labTipText.color = iColor;
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        void OnEnable()
        {
            showTime = 2.5f;
            iColor = Color.white;
        }

        /// <summary>
        /// 设置提示信息
        /// </summary>
        /// <param name="_text"></param>
        public void SetTipData(string _text)
        {
            labTipText.text = _text;
            // Resets the timer so a new message gets the full duration; the next Update restores
            // full alpha from it.
            showTime = 2.5f;
        }
    }
}
