/*
 * Plays a set of tweeners together whenever the GameObject is enabled. OnEnable can first rewind
 * every listed tweener and then play them all forward. A finish callback on MainTweener,
 * registered once in Awake, deactivates the GameObject, so the next enable starts the whole cycle
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class TweensPlay : MonoBehaviour
    {
        public List<UITweener> TweenList;
        public UITweener MainTweener;
        public bool PlayOnEnable = true;
        public bool ResetOnEnable = true;
        public bool DisableOnFinish = true;

        private void Awake()
        {
            if (MainTweener != null)
            {
                // Registered in Awake rather than OnEnable, so enabling the object many times does
                // not stack extra copies of this callback.
                MainTweener.AddOnFinished(() =>
                {
                    gameObject.SetActive(false);
                });
            }
        }

        private void OnEnable()
        {
            // Rewinding before playing makes each enable replay from the start instead of resuming
            // where the last run stopped.
            if (ResetOnEnable)
                ResetToBegin();
            if (PlayOnEnable)
                Play();
        }

        public void Play()
        {
            // Null entries are skipped, so a tweener destroyed or unassigned in the Inspector does
            // not stop the rest from playing.
            foreach (var tween in TweenList)
            {
                if (tween != null)
                {
                    tween.PlayForward();
                }
            }
        }

        public void ResetToBegin()
        {
            foreach (var tween in TweenList)
            {
                if (tween != null)
                {
                    tween.ResetToBeginning();
                }
            }
        }

        [ContextMenu("FindTweeners")]
        private void FindTweeners()
        {
            // These are Inspector context-menu helpers. Clearing first means running them again
            // replaces the list rather than appending duplicates.
            TweenList.Clear();
            TweenList.AddRange(GetComponents<UITweener>());
        }

        [ContextMenu("FindTweenersInChildren")]
        private void FindTweenersInChildren()
        {
            TweenList.Clear();
            TweenList.AddRange(GetComponentsInChildren<UITweener>());
        }
    }
}
