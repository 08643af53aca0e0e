/*
 * Shows one floating crit-multiplier tip, with the same colour bands as the alchemy rows.
 */
using UnityEngine;

namespace UI
{
    public class CritTipItem : MonoBehaviour
    {
        public TweenAlpha tweAlpha;
        public TweenPosition twePos;

        public UILabel labCrit;

        public void ShowGold(int count)
        {
            labCrit.text = "暴击x" + count;
            // Resetting both tweens before PlayForward makes a pooled tip that GoldDialog reuses
            // animate again from its first frame.
            tweAlpha.ResetToBeginning();
            twePos.ResetToBeginning();
            tweAlpha.PlayForward();
            twePos.PlayForward();

            if (count <= 3)
                labCrit.gradientBottom = Color.green;
            else if (count <= 5)
                labCrit.gradientBottom = Color.cyan;
            else if (count <= 7)
                labCrit.gradientBottom = Color.magenta;
            else
                labCrit.gradientBottom = Color.red;
        }
    }
}
