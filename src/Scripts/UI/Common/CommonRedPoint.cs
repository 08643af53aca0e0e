/*
 * Mirrors one NotifyMark onto a red dot object. SetData moves the subscription from the old mark
 * to the new one and applies the current state right away. OnDestroy unsubscribes, so the mark
 * keeps no handler of a destroyed component.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 红点：跟随一个NotifyMark显示或隐藏
    /// </summary>
    public class CommonRedPoint : MonoBehaviour
    {
        /// <summary>
        /// 红点物体
        /// </summary>
        public GameObject goRedPoint;

        private NotifyMark mark;

        /// <summary>
        /// 设置跟随的标记，null则隐藏
        /// </summary>
        public void SetData(NotifyMark _mark)
        {
            if (mark != null)
            {
                // Unsubscribing first keeps an earlier mark from still driving this dot after
                // SetData switches marks.
                mark.OnChange -= OnChange;
            }
            mark = _mark;
            if (mark != null)
            {
                mark.OnChange += OnChange;
            }
            // A null mark hides the dot.
            OnChange(mark != null && mark.IsNotify);
        }

        private void OnChange(bool isNotify)
        {
            goRedPoint.SetActive(isNotify);
        }

        void OnDestroy()
        {
            if (mark != null)
            {
                mark.OnChange -= OnChange;
            }
        }
    }
}
