// Stand-in for the Unity engine: Animator and clips (keep parameters and the state last played; animate nothing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public sealed class AnimationClip : Object
    {
        float m_Length;

        public AnimationClip() { }

        public float length { get { return m_Length; } set { m_Length = value; } }
    }

    public class RuntimeAnimatorController : Object
    {
        AnimationClip[] m_Clips = new AnimationClip[0];

        public virtual AnimationClip[] animationClips
        {
            get { return (AnimationClip[])m_Clips.Clone(); }
            internal set { m_Clips = value ?? new AnimationClip[0]; }
        }
    }

    /// <summary>Replaces the clips of a controller by name.</summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        [NonSerialized] readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController() { }

        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get
            {
                AnimationClip c;
                if (m_Overrides.TryGetValue(name, out c)) return c;
                if (runtimeAnimatorController != null)
                    foreach (AnimationClip a in runtimeAnimatorController.animationClips)
                        if (a != null && a.name == name) return a;
                return null;
            }
            set { m_Overrides[name] = value; }
        }

        public override AnimationClip[] animationClips
        {
            get
            {
                List<AnimationClip> list = new List<AnimationClip>();
                if (runtimeAnimatorController != null)
                    foreach (AnimationClip a in runtimeAnimatorController.animationClips)
                    {
                        AnimationClip o;
                        list.Add(a != null && m_Overrides.TryGetValue(a.name, out o) && o != null ? o : a);
                    }
                foreach (KeyValuePair<string, AnimationClip> kv in m_Overrides)
                    if (kv.Value != null && !list.Contains(kv.Value)) list.Add(kv.Value);
                return list.ToArray();
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal float m_Length;
        internal float m_NormalizedTime;

        public bool IsName(string name) { return m_Name == name || m_Name != null && m_Name.EndsWith("." + name, StringComparison.Ordinal); }
        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }
    }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController m_Controller;
        float m_Speed = 1f;
        AnimatorUpdateMode m_UpdateMode;
        [NonSerialized] readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        [NonSerialized] string m_State;
        [NonSerialized] float m_StateTime;
        [NonSerialized] float m_StateStart;

        public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }
        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        public AnimatorUpdateMode updateMode { get { return m_UpdateMode; } set { m_UpdateMode = value; } }

        T Get<T>(string name, T def)
        {
            object v;
            return m_Params.TryGetValue(name, out v) && v is T t ? t : def;
        }

        public void SetTrigger(string name) { m_Params[name] = true; }
        public void ResetTrigger(string name) { m_Params[name] = false; }
        public void SetBool(string name, bool value) { m_Params[name] = value; }
        public bool GetBool(string name) { return Get(name, false); }
        public void SetFloat(string name, float value) { m_Params[name] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { m_Params[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetInteger(string name, int value) { m_Params[name] = value; }
        public int GetInteger(string name) { return Get(name, 0); }

        AnimationClip FindClip(string state)
        {
            if (m_Controller == null || state == null) return null;
            string shortName = state.Substring(state.LastIndexOf('.') + 1);
            if (m_Controller is AnimatorOverrideController o && o[shortName] != null) return o[shortName];
            foreach (AnimationClip c in m_Controller.animationClips)
                if (c != null && c.name == shortName) return c;
            return null;
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_State = stateName;
            m_StateTime = float.IsInfinity(normalizedTime) || normalizedTime < 0f ? 0f : normalizedTime;
            m_StateStart = Time.time;
        }

        public void CrossFade(string stateName, float transitionDuration) { Play(stateName, -1, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }

        /// <summary>The state last played; its normalized time runs with Time at the animator's speed.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.m_Name = m_State;
            AnimationClip clip = FindClip(m_State);
            info.m_Length = clip == null ? 0f : clip.length;
            float elapsed = (Time.time - m_StateStart) * m_Speed;
            info.m_NormalizedTime = info.m_Length > 0f ? m_StateTime + elapsed / info.m_Length : (m_State == null ? 0f : 1f);
            return info;
        }

        public void Update(float deltaTime) { m_StateStart -= deltaTime * (m_Speed == 0f ? 0f : 1f / m_Speed); }
    }
}
