/*
 * Despawns an effect once it has been active for time seconds, by destroying it or handing it back
 * to Pool, with the count restarting on each enable.
 */
using System;
using UnityEngine;

namespace Game
{
	public class EffectAutoDespawn : MonoBehaviour
	{
		private float timer;

		public float time = 1f;

		public bool destroy;

		private void OnEnable()
		{
			this.timer = 0f;
		}

		private void Update()
		{
			this.timer += Time.deltaTime;
			if (this.timer >= this.time)
			{
				if (this.destroy)
				{
					UnityEngine.Object.Destroy(base.gameObject);
				}
				else
				{
					Pool.DespawnEffect(base.gameObject);
				}
			}
		}
	}
}
