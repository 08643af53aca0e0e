// Replacement for NGUI (a paid asset no registry serves): the base of tweens; moves a factor 0..1 over frames and fires onFinished.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// NGUI's BounceIn and BounceOut methods are absent here.
    /// </summary>
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    public int tweenGroup = 0;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    // the tween whose onFinished is running: a tween played again from its own handler ends at once without re-entering it
    public static UITweener current;

    bool mStarted;
    float mDelayLeft;
    float mSign = 1f;
    float mFactor;

    float amountPerDelta { get { return (duration > 0f ? 1f / duration : 1000f) * mSign; } }

    public AnimationOrTween.Direction direction
    {
        get { return mSign < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
    }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            delta = -mDelayLeft;
            mDelayLeft = 0f;
        }

        mFactor += amountPerDelta * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mSign = -mSign;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mSign = -mSign;
            }
        }

        if (style == Style.Once && (duration == 0f || (mFactor > 1f && mSign > 0f) || (mFactor < 0f && mSign < 0f)))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (current != this)
            {
                UITweener before = current;
                current = this;
                EventDelegate.Execute(onFinished);
                current = before;
            }
        }
        else Sample(mFactor, false);
    }

    void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
        else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
        else if (method == Method.EaseInOut) val = val - Mathf.Sin(2f * Mathf.PI * val) / (2f * Mathf.PI);
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    void Play(bool forward)
    {
        mSign = forward ? 1f : -1f;
        enabled = true;
        // played again from its own onFinished: it runs at once (as NGUI's Play does), so a tween already at that end
        // finishes there without calling its handler again
        if (current == this)
            Update();
    }

    // Back to the start of the current direction, with the start value applied.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mSign < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }
    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

    public abstract void SetStartToCurrentValue();

    protected abstract void OnUpdate(float factor, bool isFinished);
}
