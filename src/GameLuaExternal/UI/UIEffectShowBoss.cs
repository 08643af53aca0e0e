/*
 * Plays the boss-appearance effect: an animator state plus top and bottom alpha tweens that fade
 * in and out.
 */
namespace UI
{
    using UnityEngine;
    using XLua;

    public class UIEffectShowBoss : MonoBehaviour
    {
        public Animator animator;
        public TweenAlpha tweTop;
        public TweenAlpha tweBottom;

        public void OffBossTwe()
        {
            // Reverses from the current value over 0.1 seconds, so the fade-out is quicker than
            // the 0.2 second fade-in.
            this.tweTop.duration = 0.1f;
            this.tweTop.PlayReverse();
            this.tweBottom.duration = 0.1f;
            this.tweBottom.PlayReverse();
        }

        public void ShowBossTip()
        {
            // Unscaled time keeps the animation running even when Time.timeScale is zero.
            this.animator.updateMode = AnimatorUpdateMode.UnscaledTime;
            this.animator.Play("ShowBoss");
        }

        public void ShowBossTwe()
        {
            this.tweTop.duration = 0.2f;
            this.tweTop.ResetToBeginning();
            this.tweTop.PlayForward();
            this.tweBottom.duration = 0.2f;
            this.tweBottom.ResetToBeginning();
            this.tweBottom.PlayForward();
        }
    }
}
