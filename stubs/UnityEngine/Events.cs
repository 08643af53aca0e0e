// Stand-in for the Unity engine: UnityEvent and UnityAction (runtime listeners).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal readonly List<Delegate> m_Listeners = new List<Delegate>();

        public void RemoveAllListeners() { m_Listeners.Clear(); }
        public int GetPersistentEventCount() { return 0; }

        internal void Raise(params object[] args)
        {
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
