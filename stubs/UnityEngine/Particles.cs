// Stand-in for the Unity engine: ParticleSystem (keeps play state and settings; a playing system emits still particles at
// its origin, at emissionRate, that live startLifetime).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Color32 color { get; set; }
            public float remainingLifetime { get; set; }
        }

        static readonly List<ParticleSystem> s_Systems = new List<ParticleSystem>();
        [NonSerialized] readonly List<Particle> m_Particles = new List<Particle>();
        [NonSerialized] float m_EmitDue;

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
        public int particleCount { get { return m_Particles.Count; } }

        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }
        public bool isStopped { get { return !m_Playing && !m_Paused; } }

        ParticleSystem[] Family(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in Family(withChildren))
            {
                p.m_Playing = true;
                p.m_Paused = false;
                if (!s_Systems.Contains(p)) s_Systems.Add(p);
            }
        }
        public void Stop() { Stop(true); }
        /// <summary>
        /// Stop here also clears the live particles at once; Unity's Stop by default only halts
        /// emission and lets existing particles live out their lifetime.
        /// </summary>
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { p.m_Playing = false; p.m_Paused = false; p.m_Time = 0f; p.m_Particles.Clear(); } }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) if (p.m_Playing) p.m_Paused = true; }
        /// <summary>Makes count particles at the system's origin, in its start colour.</summary>
        public void Emit(int count)
        {
            if (count > 0 && !s_Systems.Contains(this)) s_Systems.Add(this);
            // Each particle sits still at the origin with only a colour and a lifetime; Unity
            // places it by the emitter's shape and moves it at startSpeed with startSize.
            for (int i = 0; i < count && m_Particles.Count < m_MaxParticles; i++)
                m_Particles.Add(new Particle { position = Vector3.zero, color = m_StartColor, remainingLifetime = m_StartLifetime });
        }

        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) p.m_Particles.Clear(); }

        // the particles age by dt, the dead go, and (when emitting) the emission adds emissionRate a second
        void Advance(float dt, bool emit)
        {
            if (emit) m_Time += dt;
            for (int i = m_Particles.Count - 1; i >= 0; i--)
            {
                Particle pa = m_Particles[i];
                pa.remainingLifetime -= dt;
                if (pa.remainingLifetime <= 0f) m_Particles.RemoveAt(i);
                else m_Particles[i] = pa;
            }
            // loop and duration are never read, so a playing system keeps emitting for as long as
            // it plays; Unity stops emitting after duration when loop is false.
            if (!emit || !m_EnableEmission) return;
            m_EmitDue += m_EmissionRate * dt;
            int n = (int)m_EmitDue;
            m_EmitDue -= n;
            Emit(n);
        }

        internal static void UpdateSystems()
        {
            s_Systems.RemoveAll(p => p.m_Destroyed);
            foreach (ParticleSystem p in s_Systems.ToArray())
                if (!p.m_Paused && p.m_GameObject != null && p.m_GameObject.m_Live && p.m_GameObject.activeInHierarchy)
                    p.Advance(Time.deltaTime, p.m_Playing);
        }

        internal static void ResetSystems() { s_Systems.Clear(); }

        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem p in Family(withChildren))
            {
                if (restart) { p.m_Time = 0f; p.m_Particles.Clear(); }
                p.Advance(t, true);
                if (!s_Systems.Contains(p)) s_Systems.Add(p);
                p.m_Playing = false;
                p.m_Paused = true;
            }
        }

        internal override void OnActiveChanged(bool active)
        {
            if (active && m_PlayOnAwake) Play(false);
            else if (!active) Stop(false);
        }

        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, m_Particles.Count);
            m_Particles.CopyTo(0, particles, 0, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            m_Particles.Clear();
            for (int i = 0; i < size && i < particles.Length; i++) m_Particles.Add(particles[i]);
        }
    }
}
