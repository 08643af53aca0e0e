// Stand-in for the iTween plug-in: ValueTo tweens a number over time and sends it to "onupdate" each frame.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float from;
    float to;
    float time;
    float delay;
    float elapsed;
    string onUpdate;
    string onComplete;
    GameObject onUpdateTarget;
    GameObject onCompleteTarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd last argument is silently dropped; iTween's Hash logs an error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        // Only floats are tweened and "easetype" is ignored; iTween also tweens vectors, colors
        // and rects.
        tween.from = System.Convert.ToSingle(args["from"]);
        tween.to = System.Convert.ToSingle(args["to"]);
        tween.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f;
        tween.onUpdate = args["onupdate"] as string;
        tween.onComplete = args["oncomplete"] as string;
        tween.onUpdateTarget = args["onupdatetarget"] as GameObject ?? target;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        float t = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
        // iTween's default ease is easeOutExpo
        float eased = t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
        if (!string.IsNullOrEmpty(onUpdate))
            onUpdateTarget.SendMessage(onUpdate, Mathf.Lerp(from, to, eased), SendMessageOptions.DontRequireReceiver);
        if (t >= 1f)
        {
            if (!string.IsNullOrEmpty(onComplete))
                onCompleteTarget.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
            Destroy(this);
        }
    }
}
