// Replacement for NGUI (a paid asset no registry serves): tweens the alpha of a widget or panel.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;
    bool mFound;
    float mAlpha = 1f;

    UIRect rect
    {
        get
        {
            if (!mFound)
            {
                mFound = true;
                mRect = GetComponent<UIRect>();
                // Finds a UIRect only; NGUI also falls back to a SpriteRenderer or renderer
                // material.
                if (mRect == null) mRect = GetComponentInChildren<UIRect>();
            }
            return mRect;
        }
    }

    public float value
    {
        get { return rect != null ? rect.alpha : mAlpha; }
        set
        {
            mAlpha = value;
            if (rect != null) rect.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public override void SetStartToCurrentValue() { from = value; }
}
