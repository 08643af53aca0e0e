/*
 * Pins the smoke trail's first point to this transform while enabled, and clears the trail and
 * that pin when disabled.
 */
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

namespace Game
{
	public class ResetBetterSmoke : MonoBehaviour
	{
		public SmokeTrail smoke;

		private void OnValidate()
		{
			if (this.smoke == null)
			{
				this.smoke = base.GetComponent<SmokeTrail>();
			}
		}

		private void OnEnable()
		{
			this.smoke.ClampFirstPointTo(base.transform);
		}

		private void OnDisable()
		{
			this.smoke.ClearSystem(true);
			this.smoke.ClearClamp();
		}
	}
}
