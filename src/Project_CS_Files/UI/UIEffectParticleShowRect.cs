/*
 * Clips a particle system to a rectangle. Every LateUpdate, it hides each live particle whose
 * position lies outside the area spanned by topLeft and bottomRight. SetDepth sets the render
 * queue of the system's renderer material, so the particles sort against UI panels.
 */
using UnityEngine;

namespace UI
{


    public class UIEffectParticleShowRect : MonoBehaviour
    {
        public ParticleSystem m_System;

        public Transform topLeft;

        public Transform bottomRight;

        /// <summary>
        /// A buffer reused across frames, grown only when maxParticles exceeds its length.
        /// </summary>
        private ParticleSystem.Particle[] m_Particles;

        public void SetDepth(int d)
        {
            // Reading Renderer.material gives this renderer its own material instance, so the
            // queue change does not touch the shared material.
            this.m_System.GetComponent<Renderer>().material.renderQueue = d;
        }

        private void LateUpdate()
        {
            if (this.topLeft != null && this.bottomRight != null && this.m_System != null)
            {
                // The buffer must hold maxParticles entries so GetParticles can return every live
                // particle.
                if (this.m_Particles == null || this.m_Particles.Length < this.m_System.maxParticles)
                {
                    this.m_Particles = new ParticleSystem.Particle[this.m_System.maxParticles];
                }
                int num = this.m_System.GetParticles(this.m_Particles);
                for (int i = 0; i < num; i++)
                {
                    // Each particle position is offset by the system's world position before
                    // comparing. For example, a system at x 2 and a particle at 0.5 give 2.5,
                    // which is kept when topLeft.x is 0 and bottomRight.x is 3. Y must lie between
                    // bottomRight.y and topLeft.y.
                    if (this.m_Particles[i].position.x + this.m_System.transform.position.x >= this.topLeft.position.x)
                    {
                        if (this.m_Particles[i].position.x + this.m_System.transform.position.x <= this.bottomRight.position.x)
                        {
                            if (this.m_Particles[i].position.y + this.m_System.transform.position.y >= this.bottomRight.position.y)
                            {
                                if (this.m_Particles[i].position.y + this.m_System.transform.position.y <= this.topLeft.position.y)
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    // The particle is hidden rather than removed. The clear colour is written
                    // back, so it stays invisible for the rest of its life even if it moves back
                    // inside.
                    this.m_Particles[i].color = Color.clear;
                }
                // Writes back only the first num entries, leaving the particle count unchanged.
                this.m_System.SetParticles(this.m_Particles, num);
            }
        }
    }



}
