// Stand-in for the Unity engine: ParticleSystem (keeps play state and settings; emits no particles).
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Color32 color { get; set; }
        }

        bool m_PlayOnAwake = true;
        bool m_Loop = true;
        int m_MaxParticles = 1000;
        float m_Duration = 5f;
        float m_StartSize = 1f, m_StartSpeed = 5f, m_StartLifetime = 5f;
        Color m_StartColor = Color.white;
        bool m_EnableEmission = true;
        float m_EmissionRate = 10f;
        [NonSerialized] bool m_Playing, m_Paused;
        [NonSerialized] float m_Time;

        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public int maxParticles { get { return m_MaxParticles; } set { m_MaxParticles = Math.Max(0, value); } }
        public float duration { get { return m_Duration; } set { m_Duration = value; } }
        public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }
        public float startSpeed { get { return m_StartSpeed; } set { m_StartSpeed = value; } }
        public float startLifetime { get { return m_StartLifetime; } set { m_StartLifetime = value; } }
        public Color startColor { get { return m_StartColor; } set { m_StartColor = value; } }
        public float time { get { return m_Time; } set { m_Time = value; } }
        public bool enableEmission { get { return m_EnableEmission; } set { m_EnableEmission = value; } }
        public float emissionRate { get { return m_EmissionRate; } set { m_EmissionRate = value; } }
        public int particleCount { get { return 0; } }

        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }
        public bool isStopped { get { return !m_Playing && !m_Paused; } }

        ParticleSystem[] Family(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { p.m_Playing = true; p.m_Paused = false; } }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { p.m_Playing = false; p.m_Paused = false; p.m_Time = 0f; } }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) if (p.m_Playing) p.m_Paused = true; }
        /// <summary>No particle is made: particleCount stays 0.</summary>
        public void Emit(int count) { }
        public void Clear() { }
        public void Clear(bool withChildren) { }

        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem p in Family(withChildren))
            {
                p.m_Time = restart ? t : p.m_Time + t;
                p.m_Playing = false;
                p.m_Paused = true;
            }
        }

        internal override void OnActiveChanged(bool active)
        {
            if (active && m_PlayOnAwake) Play(false);
            else if (!active) Stop(false);
        }

        public int GetParticles(Particle[] particles) { return 0; }
        public void SetParticles(Particle[] particles, int size) { }
    }
}
