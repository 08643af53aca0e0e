/*
 * Fades a backdrop in each time it is enabled, over 0.2 s set in Awake, and rewinds the tween on
 * disable so the next enable starts from its beginning.
 */
using UnityEngine;

namespace UI
{
    public class UIEffectDialogBackground : MonoBehaviour
    {
        public TweenAlpha tweAlpha;

        private float duration = 0.2f;

        private void Awake()
        {
            this.tweAlpha.duration = this.duration;
        }

        private void OnEnable()
        {
            this.tweAlpha.PlayForward();
        }

        private void OnDisable()
        {
            this.tweAlpha.ResetToBeginning();
        }
    }

}
