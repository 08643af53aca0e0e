/*
 * Raises OnAnimatorStateEnd from LateUpdate each time the base layer's current state finishes a
 * pass. It passes the state info and a clip matched to the state by name, or null if no clip
 * matches. A new clip or a drop in normalized time resets the pass count, so a replayed state
 * fires again.
 */
using System;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 检查动画状态播放结束：当前状态的归一化时间每跨过一个整数(每播完一遍)就发出事件
    /// </summary>
    public class AnimatorCheckEnd : MonoBehaviour
    {
        public Animator animator;

        public event Action<AnimatorStateInfo, AnimationClip> OnAnimatorStateEnd;

        private AnimationClip currentClip;
        private float lastNormalizedTime;
        private int loopCount;

        void LateUpdate()
        {
            if (animator == null || animator.runtimeAnimatorController == null)
            {
                return;
            }
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
            AnimationClip clip = FindClip(info);
            if (clip != currentClip || info.normalizedTime < lastNormalizedTime)
            {
                // 进入了新的状态(或重新播放)
                currentClip = clip;
                loopCount = 0;
            }
            lastNormalizedTime = info.normalizedTime;
            // Each whole number crossed counts as one finished pass. For example, normalizedTime
            // 2.3 floors to 2, so the event fires if loopCount was 1. A jump from 0.5 to 2.1
            // within one frame still fires only once.
            int loops = Mathf.FloorToInt(info.normalizedTime);
            if (loops > loopCount)
            {
                loopCount = loops;
                if (OnAnimatorStateEnd != null)
                {
                    OnAnimatorStateEnd(info, clip);
                }
            }
        }

        /// <summary>
        /// 状态对应的动画片段(以控制器中与状态同名的片段为准)
        /// </summary>
        AnimationClip FindClip(AnimatorStateInfo info)
        {
            RuntimeAnimatorController controller = animator.runtimeAnimatorController;
            // For an override controller, the clips are read from the controller it wraps, so the
            // names of overriding clips are never matched here.
            AnimatorOverrideController overrideController = controller as AnimatorOverrideController;
            if (overrideController != null && overrideController.runtimeAnimatorController != null)
            {
                controller = overrideController.runtimeAnimatorController;
            }
            foreach (AnimationClip clip in controller.animationClips)
            {
                if (clip != null && info.IsName(clip.name))
                {
                    return clip;
                }
            }
            return null;
        }
    }
}
