/*
 * Plays a time scale curve through the static instance: each frame Time.timeScale is the curve at
 * timer over time, and when done it resets to 1.
 */
using UnityEngine;

namespace Game
{
	public class TimeScaleTween : MonoBehaviour
	{
		public static TimeScaleTween instance;

		private AnimationCurve curve;

		private float time;

		private float timer;

		private void Awake()
		{
			TimeScaleTween.instance = this;
			base.enabled = false;
		}

		public static void StartAnimation(AnimationCurve curve, float time)
		{
			TimeScaleTween.instance.StartAnim(curve, time);
		}

		public void StartAnim(AnimationCurve curve, float time)
		{
			this.curve = curve;
			this.time = time;
			base.enabled = true;
			this.timer = 0f;
		}

		private void Start()
		{
		}

		private void Update()
		{
			// Time.deltaTime shrinks with the time scale this sets, so a slowed curve lengthens
			// the real duration.
			this.timer += Time.deltaTime;
			Time.timeScale = this.curve.Evaluate(this.timer / this.time);
			if (this.timer >= this.time)
			{
				base.enabled = false;
				Time.timeScale = 1f;
			}
		}
	}
}
