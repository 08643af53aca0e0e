// Stand-in for the Unity engine: UnityEvent and UnityAction (runtime listeners).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>A call set in a view: a method of an object, by name.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal readonly List<Delegate> m_Listeners = new List<Delegate>();
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public void RemoveAllListeners() { m_Listeners.Clear(); }
        public int GetPersistentEventCount() { return m_PersistentCalls.Count; }

        internal void Raise(params object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target == null || string.IsNullOrEmpty(call.methodName)) continue;
                System.Reflection.MethodInfo m = call.target.GetType().GetMethod(call.methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                object[] a = null;
                if (m == null && args.Length > 0)
                {
                    Type[] types = Array.ConvertAll(args, x => x == null ? typeof(object) : x.GetType());
                    m = call.target.GetType().GetMethod(call.methodName, types);
                    a = args;
                }
                if (m == null) { Debug.LogError("UnityEvent: no method " + call.methodName + " on " + call.target.name); continue; }
                try { m.Invoke(call.target, a); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
            foreach (Delegate d in m_Listeners.ToArray())
            {
                try { d.DynamicInvoke(args); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_Listeners.Add(call); }
        /// <summary>
        /// A listener added twice stays registered once after one RemoveListener call, because
        /// List.Remove drops only the first match. Unity removes every runtime call with the same
        /// target and method.
        /// </summary>
        public void RemoveListener(UnityAction call) { m_Listeners.Remove(call); }
        public void Invoke() { Raise(); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { m_Listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Listeners.Remove(call); }
        public void Invoke(T0 arg0) { Raise(arg0); }
    }

    [Serializable]
    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { m_Listeners.Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { m_Listeners.Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) { Raise(arg0, arg1); }
    }
}
