// Stand-in for the Unity engine: Animator and clips (keep parameters and the state last played; animate nothing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    /// <summary>An event of a clip: the animator sends functionName to its object when the clip passes time.</summary>
    [Serializable]
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
        public float floatParameter;
        public string stringParameter;
        public Object objectReferenceParameter;
    }

    public sealed class AnimationClip : Object
    {
        float m_Length;
        bool m_Loop;
        AnimationEvent[] m_Events = new AnimationEvent[0];

        public AnimationClip() { }

        /// <summary>
        /// Settable here, though read-only in Unity.
        /// </summary>
        public float length { get { return m_Length; } set { m_Length = value; } }
        /// <summary>
        /// Nothing sets m_Loop, so every clip reads as non-looping here and Update sends each event
        /// at most once per play. In Unity this follows the clip's Loop Time setting.
        /// </summary>
        public bool isLooping { get { return m_Loop; } }

        public AnimationEvent[] events
        {
            get { return (AnimationEvent[])m_Events.Clone(); }
            set { m_Events = value ?? new AnimationEvent[0]; }
        }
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

    public struct AnimatorClipInfo
    {
        internal AnimationClip m_Clip;
        public AnimationClip clip { get { return m_Clip; } }
        /// <summary>
        /// Always 1 here; in Unity it is the clip's blend weight in the current state.
        /// </summary>
        public float weight { get { return 1f; } }
    }

    /// <summary>Keeps parameters and the state last played; the state's clip time runs each frame at speed and
    /// the clip's events are sent to the object as they are passed.</summary>
    public class Animator : Behaviour
    {
        static readonly List<Animator> s_Animators = new List<Animator>();

        RuntimeAnimatorController m_Controller;
        float m_Speed = 1f;
        AnimatorUpdateMode m_UpdateMode;
        [NonSerialized] readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        [NonSerialized] string m_State;
        [NonSerialized] AnimationClip m_Clip;
        [NonSerialized] float m_Elapsed;     // clip seconds since the state began
        [NonSerialized] bool m_Fresh;

        public Animator() { s_Animators.Add(this); }

        public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; if (m_State == null && FindClip(DefaultState) != null) Play(DefaultState); } }
        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        public AnimatorUpdateMode updateMode { get { return m_UpdateMode; } set { m_UpdateMode = value; } }

        T Get<T>(string name, T def)
        {
            object v;
            return m_Params.TryGetValue(name, out v) && v is T t ? t : def;
        }

        /// <summary>
        /// The trigger stays true until ResetTrigger; in Unity a transition that uses a trigger
        /// consumes it.
        /// </summary>
        public void SetTrigger(string name) { m_Params[name] = true; Transit(name, true); }
        public void ResetTrigger(string name) { m_Params[name] = false; }
        public void SetBool(string name, bool value) { m_Params[name] = value; Transit(name, value); }

        /// <summary>The controller's transitions: a bool or trigger named after a state enters that state when it
        /// turns on; the state left by its bool turning off goes back to the default state (idle0).</summary>
        void Transit(string name, bool on)
        {
            if (m_Controller == null) return;
            string current = m_State == null ? null : m_State.Substring(m_State.LastIndexOf('.') + 1);
            if (on && current != name && FindClip(name) != null) Play(name);
            else if (!on && current == name && FindClip(DefaultState) != null) Play(DefaultState);
        }

        const string DefaultState = "idle0";
        public bool GetBool(string name) { return Get(name, false); }
        public void SetFloat(string name, float value) { m_Params[name] = value; }
        /// <summary>
        /// dampTime and deltaTime are ignored and the value is set at once; Unity moves it toward
        /// the value over dampTime.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { m_Params[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetInteger(string name, int value) { m_Params[name] = value; }
        public int GetInteger(string name) { return Get(name, 0); }

        /// <summary>
        /// A state is tied to the controller clip with the same short name. Unity's states come
        /// from the controller's graph and need not share a clip's name.
        /// </summary>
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
            m_Clip = FindClip(stateName);
            float n = float.IsInfinity(normalizedTime) || normalizedTime < 0f ? 0f : normalizedTime;
            m_Elapsed = m_Clip == null ? 0f : n * m_Clip.length;
            m_Fresh = true;
        }

        /// <summary>
        /// transitionDuration is ignored, so the state switches at once, with no blend as in Unity.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName, -1, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }

        /// <summary>The state last played; normalizedTime is clip time over clip length (1 at once for an empty clip).</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored, so one state serves all layers here, whereas Unity tracks
            // each layer separately.
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.m_Name = m_State;
            info.m_Length = m_Clip == null ? 0f : m_Clip.length;
            info.m_NormalizedTime = info.m_Length > 0f ? m_Elapsed / info.m_Length : (m_State == null ? 0f : 1f);
            return info;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return m_Clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { m_Clip = m_Clip } };
        }

        /// <summary>Advances the state by deltaTime (scaled by speed), sending the clip events passed.</summary>
        public void Update(float deltaTime)
        {
            if (m_State == null) return;
            float from = m_Elapsed;
            m_Elapsed += deltaTime * m_Speed;
            bool fresh = m_Fresh;
            m_Fresh = false;
            AnimationClip clip = m_Clip;
            if (clip == null || clip.length <= 0f || m_Elapsed <= from && !fresh) return;
            float len = clip.length;
            foreach (AnimationEvent e in clip.events)
            {
                if (e == null || string.IsNullOrEmpty(e.functionName)) continue;
                // every pass of the event's time in (from, to], the start included on the first step
                float first = clip.isLooping ? (float)Math.Floor(from / len) * len + e.time : e.time;
                for (float t = first; t <= m_Elapsed; t += len)
                {
                    if (t > from || fresh && t == from) Engine.SendAnimationEvent(gameObject, e);
                    if (!clip.isLooping || m_Destroyed || m_State == null || m_Clip != clip) break;
                }
                if (m_Destroyed || m_Clip != clip) return;
            }
        }

        /// <summary>As Unity's, an animator is reset when its object comes active again: its parameters are cleared and
        /// it enters its default state from the start.</summary>
        internal override void OnActiveChanged(bool active)
        {
            if (!active) return;
            m_Params.Clear();
            if (FindClip(DefaultState) != null) Play(DefaultState);
        }

        internal static void UpdateAnimators()
        {
            s_Animators.RemoveAll(a => a.m_Destroyed);
            foreach (Animator a in s_Animators.ToArray())
                if (!a.m_Destroyed && a.m_GameObject != null && a.m_GameObject.m_Live && a.enabled && a.m_GameObject.activeInHierarchy)
                    a.Update(a.m_UpdateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        internal static void ResetAnimators() { s_Animators.Clear(); }
    }
}
