// Replacement for NGUI (a paid asset no registry serves): scales a button while it is pressed.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    Vector3 mScale;
    bool mStarted;

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        if (tweenTarget == null) tweenTarget = transform;
        mScale = tweenTarget.localScale;
    }

    void OnPress(bool isPressed)
    {
        if (!enabled) return;
        Start();
        TweenScale tw = tweenTarget.GetComponent<TweenScale>();
        if (tw == null) tw = tweenTarget.gameObject.AddComponent<TweenScale>();
        tw.from = tweenTarget.localScale;
        // On release this gives the rest scale, where NGUI gives its hover scale while still
        // highlighted.
        tw.to = isPressed ? Vector3.Scale(mScale, pressed) : mScale;
        tw.duration = duration;
        tw.style = UITweener.Style.Once;
        tw.ResetToBeginning();
        tw.PlayForward();
    }

    void OnDisable()
    {
        if (mStarted && tweenTarget != null) tweenTarget.localScale = mScale;
    }
}
