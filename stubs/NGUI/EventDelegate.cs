// Replacement for NGUI (a paid asset no registry serves): a callback kept in a list, run by Execute.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    // Set by a view: the behaviour and the name of its method to call.
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    public bool oneShot = false;

    Callback mCachedCallback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCachedCallback = call; }

    public bool Execute()
    {
        if (mCachedCallback != null)
        {
            mCachedCallback();
            return true;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        MethodInfo method = mTarget.GetType().GetMethod(mMethodName,
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
        if (method == null) return false;
        method.Invoke(mTarget, null);
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del == null) { list.RemoveAt(i); continue; }
            del.Execute();
            if (i >= list.Count) break;
            if (list[i] != del) continue;
            if (del.oneShot) { list.RemoveAt(i); continue; }
            ++i;
        }
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list)
            if (d != null && d.mCachedCallback == callback) return d;
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }
}
