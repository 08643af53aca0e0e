/*
 * Clears the particle system and its children whenever this object is disabled.
 */
using UnityEngine;

namespace Game
{
	public class ResetParticle : MonoBehaviour
	{
		public ParticleSystem particle;

		private void OnValidate()
		{
			// Defaults to this object's ParticleSystem.
			if (this.particle == null)
			{
				this.particle = base.GetComponent<ParticleSystem>();
			}
		}

		private void Start()
		{
		}

		private void OnDisable()
		{
			this.particle.Clear(true);
		}
	}
}
