/*
 * Runs a particle system on unscaled time so it keeps animating whatever Time.timeScale is. While
 * the system is not stopped, Update pauses its own playback and steps it manually.
 */
using UnityEngine;

public class ParticleIgnoreTimeScale : MonoBehaviour
{
    public ParticleSystem particle;
	void Awake()
	{
		if (particle == null)
		{
			particle = GetComponent<ParticleSystem>();
		}
	}

    void OnEnable()
    {
        
		if (particle != null && !particle.isStopped)
		{
			particle.Pause();
		}
    }
    void OnDisable()
    {
		if(particle != null && particle.playOnAwake)
		{
			particle.Play();
		}
    }

    void Update()
    {
		if(particle == null || particle.isStopped)
		{
			return;
		}
		
		if(particle.isPlaying)
		{
			particle.Pause();
		}
		
		var delta = Time.unscaledDeltaTime;
        // Also steps child systems; passing false for restart keeps the current state.
        particle.Simulate(delta, true, false);
    }
}
