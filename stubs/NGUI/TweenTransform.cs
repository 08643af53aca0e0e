// Replacement for NGUI (a paid asset no registry serves): tweens position, rotation and scale from one transform to another.
using UnityEngine;

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    Vector3 mStartPos;
    Quaternion mStartRot;
    Vector3 mStartScale;
    bool mHasStart;

    /// <summary>
    /// NGUI's can re-parent to 'to' when finished; this stub never does.
    /// </summary>
    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null) return;
        if (from == null && !mHasStart)
        {
            mHasStart = true;
            mStartPos = transform.position;
            mStartRot = transform.rotation;
            mStartScale = transform.localScale;
        }
        Vector3 pos = from != null ? from.position : mStartPos;
        Quaternion rot = from != null ? from.rotation : mStartRot;
        Vector3 scale = from != null ? from.localScale : mStartScale;
        transform.position = pos * (1f - factor) + to.position * factor;
        transform.rotation = Quaternion.Slerp(rot, to.rotation, factor);
        transform.localScale = Vector3.Lerp(scale, to.localScale, factor);
    }

    // Starts from where the object is now rather than from the 'from' transform.
    public override void SetStartToCurrentValue()
    {
        from = null;
        mHasStart = true;
        mStartPos = transform.position;
        mStartRot = transform.rotation;
        mStartScale = transform.localScale;
    }
}
