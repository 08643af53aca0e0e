/*
 * Starts the shared FOVTween with this curve and time when enabled, if atEnable is set.
 */
using UnityEngine;

namespace Game
{
	public class FOVHolder : MonoBehaviour
	{
		public AnimationCurve curve;

		public float time;

		public bool atEnable;

		private void Start()
		{
		}

		private void OnEnable()
		{
			if (this.atEnable)
			{
				FOVTween.StartAnimation(this.curve, this.time);
			}
		}
	}
}
