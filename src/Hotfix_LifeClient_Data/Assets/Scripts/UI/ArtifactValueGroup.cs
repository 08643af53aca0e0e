/*
 * Animates one stat's change on the breakthrough result screen. SetSuccess or SetFailure choose
 * the visible group and set the start and end values. Update, called by Unity each frame while the
 * object is active, then moves the shown number toward the end value.
 */
namespace UI
{
    using UnityEngine;

    public class ArtifactValueGroup : MonoBehaviour
    {
        public GameObject successGroup;
        public GameObject failureGroup;
        public UILabel successOld;
        public UILabel successNew;
        public UILabel failureOld;
        private int oldValue;
        private int newValue;
        private int nowValue;
        /// <summary>
        /// Total increase, fixed at SetSuccess, that sets the per-frame step size.
        /// </summary>
        private int distance;

        public void SetSuccess(int oldVal, int newVal)
        {
            this.successGroup.gameObject.SetActive(true);
            this.failureGroup.gameObject.SetActive(false);
            this.oldValue = oldVal;
            this.newValue = newVal;
            // The new label starts at the old value and climbs in Update.
            this.nowValue = oldVal;
            this.distance = this.newValue - this.oldValue;
            this.successOld.text = string.Empty + this.oldValue;
            this.successNew.text = string.Empty + this.nowValue;
        }

        public void SetFailure(int oldVal)
        {
            this.successGroup.gameObject.SetActive(false);
            this.failureGroup.gameObject.SetActive(true);
            this.oldValue = oldVal;
            // Setting new equal to now keeps Update from stepping after a failure.
            this.newValue = oldVal;
            this.nowValue = oldVal;
            this.failureOld.text = string.Empty + this.oldValue;
        }

        public void Update()
        {
            if (this.nowValue < this.newValue)
            {
                // The step is 1 + distance/30 in integer division, so any increase finishes within
                // 30 frames. Example: 100 to 400 gives a step of 11 and arrives on frame 28 after
                // clamping; an increase of 20 steps by 1 for 20 frames.
                this.nowValue = (this.nowValue + 1) + (this.distance / 30);
                if (this.nowValue > this.newValue)
                {
                    this.nowValue = this.newValue;
                }
            }
            // Written every frame, even while the success group is hidden. A new value below the
            // old one never animates, so the label keeps showing the old value.
            this.successNew.text = string.Empty + this.nowValue;
        }
    }
}
