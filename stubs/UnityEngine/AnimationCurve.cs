// Stand-in for the Unity engine: AnimationCurve and Keyframe (hermite evaluation).
using System;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] m_Keys;
        public WrapMode preWrapMode = WrapMode.Clamp;
        public WrapMode postWrapMode = WrapMode.Clamp;

        public AnimationCurve() { m_Keys = new Keyframe[0]; }

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
            Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
        }

        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
            set { m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone(); Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); }
        }

        public int length { get { return m_Keys.Length; } }

        public Keyframe this[int index] { get { return m_Keys[index]; } }

        /// <summary>Replaces the key at index; returns its index once the keys are in time order.</summary>
        public int MoveKey(int index, Keyframe key)
        {
            Keyframe[] k = (Keyframe[])m_Keys.Clone();
            k[index] = key;
            keys = k;
            return Array.IndexOf(m_Keys, key);
        }

        public float Evaluate(float time)
        {
            int n = m_Keys.Length;
            if (n == 0) return 0f;
            if (n == 1) return m_Keys[0].value;
            float start = m_Keys[0].time, end = m_Keys[n - 1].time, len = end - start;
            if (time > end && len > 0f)
            {
                if (postWrapMode == WrapMode.Loop) time = start + Mathf.Repeat(time - start, len);
                else if (postWrapMode == WrapMode.PingPong) time = start + Mathf.PingPong(time - start, len);
            }
            else if (time < start && len > 0f)
            {
                if (preWrapMode == WrapMode.Loop) time = start + Mathf.Repeat(time - start, len);
                else if (preWrapMode == WrapMode.PingPong) time = start + Mathf.PingPong(time - start, len);
            }
            if (time <= start) return m_Keys[0].value;
            if (time >= end) return m_Keys[n - 1].value;
            int i = 0;
            while (i < n - 2 && time > m_Keys[i + 1].time) i++;
            Keyframe k0 = m_Keys[i], k1 = m_Keys[i + 1];
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            float t = (time - k0.time) / dt;
            float m0 = k0.outTangent * dt, m1 = k1.inTangent * dt;
            if (float.IsInfinity(m0) || float.IsInfinity(m1)) return k0.value;
            float t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * m0 + (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * m1;
        }
    }
}
