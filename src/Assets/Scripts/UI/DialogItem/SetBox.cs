/*
 * Drives one chest's animator from its state and forwards clicks to IntegralBoard to claim the
 * reward, guarding against repeat claims.
 */
using UnityEngine;
using GameClient;
using System;

namespace UI
{
    public class SetBox : MonoBehaviour
    {
        public GloryChestInfo info;
        Animator animator;
        Action onOpened;
        /// <summary>
        /// Kept out of serialization, so the click guard starts false rather than carrying a saved
        /// value.
        /// </summary>
        [NonSerialized]
        public bool OnDone;

        public void Awake()
        {
            OnDone = false;
        }

        public void UpdateInfo(GloryChestInfo gloryChestInfo)
        {
            info = gloryChestInfo;
            // The animator comes from IntegralBoard's box list at the chest's index. If that entry
            // is null, the previously found animator is kept.
            var go = IntegralBoard.Ins.boxList[info.Index];
            if (go != null)
            {
                animator = go.GetComponent<Animator>();
            }
            // States play only while this object is active and has an animator: UnLocked plays
            // CanOpen, Rewarded plays Opened and Locked plays Close.
            if (gameObject.activeSelf && animator != null && info != null)
            {
                if (info.State == GloryChestState.UnLocked)
                {
                    SetCanOpen();
                    return;
                }
                else if (info.State == GloryChestState.Rewarded)
                {
                    SetOpened();
                    return;
                }
                else if (info.State == GloryChestState.Locked)
                {
                    SetClose();
                    return;
                }
            }
        }

        public void SetClose()
        {
            if (animator != null)
            {
                animator.Play("Close");
            }
        }
        public void SetCanOpen()
        {
            if (animator != null)
            {
                animator.Play("CanOpen");
            }
        }
        public void SetOpen(Action onDone = null)
        {
            if (animator != null)
            {
                animator.Play("Open");
                onOpened = onDone;
                // OnOpenDone fires the stored callback about one second later without clearing it,
                // unlike OnOpened, which clears it after calling.
                Invoke("OnOpenDone", 1f);
            }
        }
        void OnOpenDone()
        {
            if (onOpened != null)
            {
                onOpened();
            }
        }
        public void SetOpened()
        {
            if (animator != null)
            {
                animator.Play("Opened");
            }
        }
        public void OnOpened()
        {
            if (onOpened != null)
            {
                onOpened();
                onOpened = null;
            }
        }
        public void OnClick()
        {
            // OnDone lets only the first click request the reward; it is reset only in Awake.
            if (!OnDone)
            {
                OnDone = true;
                IntegralBoard.Ins.GetReward(info, this);
            }
        }
    }
}
