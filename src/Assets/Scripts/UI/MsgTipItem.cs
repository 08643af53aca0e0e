/*
 * Shows one tip line. SetData places it at the origin, fades it in and aims its position tween at
 * the origin; each MoveUp raises that target by movePos (90 units up by default) and replays the
 * tween. OffShow reports completion through the stored callback before hiding.
 */
using System;
using UnityEngine;

namespace UI
{
    public class MsgTipItem : MonoBehaviour
    {
        public UILabel labText;
        public TweenAlpha tweAlpha;
        public TweenPosition twePos;
        public Vector3 movePos = new Vector3(0, 90, 0);

        private Action OnDone;

        public MsgTipItem()
        {

        }

        public void SetData(string text, Action onDone)
        {
            OnDone = onDone;
            gameObject.SetActive(true);
            transform.localPosition = Vector3.zero;
            labText.text = text;
            tweAlpha.ResetToBeginning();
            tweAlpha.PlayForward();
            twePos.to = Vector3.zero;
            
        }

        public void OffShow()
        {
            if (OnDone != null)
            {
                OnDone();
            }
            gameObject.SetActive(false);
        }

        public void MoveUp()
        {
            twePos.to += movePos;
            twePos.PlayForward();
        }
    }
}
