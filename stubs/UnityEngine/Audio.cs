// Stand-in for the Unity engine: audio (sounds nothing; sources keep clip, volume and play state).
using System;

namespace UnityEngine
{
    public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }

    public sealed class AudioClip : Object
    {
        int m_Samples, m_Channels = 1, m_Frequency = 44100;

        internal AudioClip() { }

        public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }
        public int samples { get { return m_Samples; } }
        public int channels { get { return m_Channels; } }
        public int frequency { get { return m_Frequency; } }
        public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
        public bool LoadAudioData() { return true; }
        public bool UnloadAudioData() { return true; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, m_Samples = lengthSamples, m_Channels = channels, m_Frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        float m_Volume = 1f, m_Pitch = 1f;
        bool m_Loop, m_Mute, m_PlayOnAwake = true;
        [NonSerialized] bool m_Playing, m_Paused;
        [NonSerialized] float m_StartTime;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public bool ignoreListenerVolume { get; set; }
        public bool ignoreListenerPause { get; set; }

        /// <summary>Playing from Play until Stop, or until a clip of known length ends.</summary>
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused) return false;
                if (!m_Loop && m_Clip != null && m_Clip.length > 0f && Time.time - m_StartTime >= m_Clip.length / Math.Max(0.01f, Math.Abs(m_Pitch)))
                    m_Playing = false;
                return m_Playing;
            }
        }

        public float time
        {
            get { return m_Playing ? Time.time - m_StartTime : 0f; }
            set { m_StartTime = Time.time - value; }
        }

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
            m_StartTime = Time.time;
        }

        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); m_StartTime += delay; }
        public void Stop() { m_Playing = false; m_Paused = false; }
        public void Pause() { if (m_Playing) m_Paused = true; }
        public void UnPause() { m_Paused = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        internal override void OnActiveChanged(bool active)
        {
            if (active && m_PlayOnAwake && m_Clip != null && enabled) Play();
            else if (!active) Stop();
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        static float s_Volume = 1f;
        public static float volume { get { return s_Volume; } set { s_Volume = Mathf.Clamp01(value); } }
        public static bool pause { get; set; }
    }
}
