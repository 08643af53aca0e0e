// Stand-in for the Unity engine: audio (sounds nothing; sources keep clip, volume and play state).
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float m_Length;

        internal AudioClip() { }

        public float length { get { return m_Length; } }
    }

    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        float m_Volume = 1f;
        bool m_Loop, m_Mute, m_PlayOnAwake = true;
        [NonSerialized] bool m_Playing, m_Paused;
        [NonSerialized] float m_StartTime;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }

        /// <summary>Playing from Play until Stop, or until a clip of known length ends.</summary>
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused) return false;
                if (!m_Loop && m_Clip != null && m_Clip.length > 0f && Time.time - m_StartTime >= m_Clip.length)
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

        /// <summary>
        /// The delay is ignored and playback starts at once; Unity waits that many samples, at 44.1
        /// kHz, before playing.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Stop() { m_Playing = false; m_Paused = false; }
        /// <summary>
        /// Only a flag is set, so time keeps growing while paused; in Unity the playback position
        /// holds still during a pause.
        /// </summary>
        public void Pause() { if (m_Playing) m_Paused = true; }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) m_OneShots.Add(clip); }

        [NonSerialized] readonly System.Collections.Generic.List<AudioClip> m_OneShots = new System.Collections.Generic.List<AudioClip>();

        /// <summary>Beyond Unity's API: the clips this source has played as one-shots, in order (what was heard).</summary>
        public System.Collections.Generic.IList<AudioClip> oneShots { get { return m_OneShots.AsReadOnly(); } }

        internal override void OnActiveChanged(bool active)
        {
            if (active && m_PlayOnAwake && m_Clip != null && enabled) Play();
            else if (!active) Stop();
        }

    }

    public class AudioListener : Behaviour
    {
        static float s_Volume = 1f;
        public static float volume { get { return s_Volume; } set { s_Volume = Mathf.Clamp01(value); } }
    }
}
