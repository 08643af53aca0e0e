// Replacement for NGUI (a paid asset no registry serves): plays the tweens of one group on a target and calls back when all are done.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup = 0;
    public bool includeChildren = false;
    public bool resetOnPlay = true;

    /// <summary>
    /// Always plays forward; NGUI's Play takes a direction and can reverse.
    /// </summary>
    public void Play(EventDelegate.Callback onDone)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
        int left = 0;
        foreach (UITweener tw in tweens)
            if (tw.tweenGroup == tweenGroup) ++left;
        if (left == 0)
        {
            if (onDone != null) onDone();
            return;
        }
        EventDelegate.Callback one = () =>
        {
            if (--left == 0 && onDone != null) onDone();
        };
        foreach (UITweener tw in tweens)
        {
            if (tw.tweenGroup != tweenGroup) continue;
            if (resetOnPlay) tw.ResetToBeginning();
            EventDelegate.Add(tw.onFinished, one, true);
            tw.PlayForward();
        }
    }
}
