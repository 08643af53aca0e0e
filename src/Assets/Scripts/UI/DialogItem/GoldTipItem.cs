/*
 * Shows one floating gold-gain tip, replaying its fade, move and scale tweens from the beginning
 * so that GoldDialog can reuse a pooled instance.
 */
using UnityEngine;

namespace UI
{
    public class GoldTipItem : MonoBehaviour
    {
        public TweenAlpha tweAlpha;
        public TweenPosition twePos;
        public TweenScale tweScale;

        public UILabel labGold;

        public void ShowGold(int count)
        {
            labGold.text = "获得金钱：" + count;
            tweAlpha.ResetToBeginning();
            twePos.ResetToBeginning();
            tweScale.ResetToBeginning();
            tweAlpha.PlayForward();
            twePos.PlayForward();
            tweScale.PlayForward();
            
        }
    }

}
