/*
 * On each enable, sets the trail's time to zero for 0.05 seconds, then restores the value saved in
 * Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
	public class ResetTrail : MonoBehaviour
	{
		public TrailRenderer trail;

		private float time;

		private void OnValidate()
		{
			if (this.trail == null)
			{
				this.trail = base.GetComponent<TrailRenderer>();
			}
		}

		private void Awake()
		{
			// Saved before any enable zeroes it, so the original time is what comes back.
			this.time = this.trail.time;
		}

		private void Start()
		{
		}

		private void OnEnable()
		{
			base.StartCoroutine(this.ResetTrailDist());
		}

		private IEnumerator ResetTrailDist()
		{
			this.trail.time = 0f;
			yield return new WaitForSeconds(0.05f);
			this.trail.time = this.time;
			yield break;
		}
	}
}
