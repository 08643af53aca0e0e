using System;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 检查动画状态播放结束：当前状态的归一化时间每跨过一个整数(循环状态每圈一次，非循环状态一次)就发出事件
    /// </summary>
    public class AnimatorCheckEnd : MonoBehaviour
    {
        public Animator animator;

        public event Action<AnimatorStateInfo, AnimationClip> OnAnimatorStateEnd;

        private int currentHash;
        private int loopCount;
        private bool ended;

        void LateUpdate()
        {
            if (animator == null || !animator.isInitialized)
            {
                return;
            }
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
            if (info.fullPathHash != currentHash)
            {
                currentHash = info.fullPathHash;
                loopCount = 0;
                ended = false;
            }
            if (ended && !info.loop)
            {
                return;
            }
            int loops = Mathf.FloorToInt(info.normalizedTime);
            if (loops > loopCount)
            {
                loopCount = loops;
                ended = true;
                if (OnAnimatorStateEnd != null)
                {
                    OnAnimatorStateEnd(info, FindClip(info));
                }
            }
        }

        /// <summary>
        /// 状态对应的动画片段(以控制器中与状态同名的片段为准)
        /// </summary>
        AnimationClip FindClip(AnimatorStateInfo info)
        {
            RuntimeAnimatorController controller = animator.runtimeAnimatorController;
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
