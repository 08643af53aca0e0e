// Replacement for NGUI (a paid asset no registry serves): springs the position towards a target, then fires onFinished.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool worldSpace = false;
    public bool ignoreTimeScale = false;
    public OnFinished onFinished;

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        Vector3 cur = worldSpace ? transform.position : transform.localPosition;
        cur = Vector3.Lerp(cur, target, 1f - Mathf.Exp(-strength * delta));
        // Fixed cutoff of 0.1 units; NGUI's cutoff scales with the starting distance.
        bool done = (cur - target).sqrMagnitude < 0.01f;
        if (done) cur = target;
        if (worldSpace) transform.position = cur;
        else transform.localPosition = cur;
        if (done)
        {
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }
}
