// Replacement for NGUI (a paid asset no registry serves): a callback kept in a list, run by Execute; a view's callback
// may take parameters, each a field or property of an object (as a send button passes an input's value).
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
    [SerializeField] Parameter[] mParameters;
    public bool oneShot = false;

    [System.Serializable]
    public class Parameter
    {
        public Object obj;
        public string field;

        public object value
        {
            get
            {
                if (obj == null || string.IsNullOrEmpty(this.field)) return obj;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                PropertyInfo property = obj.GetType().GetProperty(this.field, flags);
                if (property != null) return property.GetValue(obj, null);
                FieldInfo info = obj.GetType().GetField(this.field, flags);
                return info != null ? info.GetValue(obj) : null;
            }
        }
    }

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
        int count = mParameters == null ? 0 : mParameters.Length;
        foreach (MethodInfo method in mTarget.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (method.Name != mMethodName || method.GetParameters().Length != count) continue;
            object[] args = new object[count];
            for (int i = 0; i < count; i++) args[i] = mParameters[i].value;
            method.Invoke(mTarget, args);
            return true;
        }
        return false;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            // A null entry is removed here, where NGUI skips it and leaves it in the list.
            if (del == null) { list.RemoveAt(i); continue; }
            // An exception from a callback leaves this loop and stops the later delegates, where
            // NGUI catches it, logs it and goes on.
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
