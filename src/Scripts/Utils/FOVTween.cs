/*
 * Animates the camera field of view along a curve for a set time; StartAnimation routes through
 * the static instance, Update evaluates the curve each frame, and disabling restores the saved
 * FOV.
 */
using UnityEngine;

namespace Game
{
	public class FOVTween : MonoBehaviour
	{
		private AnimationCurve curve;

		private float time;

		private float timer;

		public static FOVTween instance;

		private float originFOV;

		private void Awake()
		{
			FOVTween.instance = this;
			// The FOV captured once here is what OnDisable restores, including after every tween.
			this.originFOV = base.GetComponent<Camera>().fieldOfView;
			base.enabled = false;
		}

		private void OnDisable()
		{
			base.GetComponent<Camera>().fieldOfView = this.originFOV;
		}

		public static void StartAnimation(AnimationCurve curve, float time)
		{
			FOVTween.instance.StartAnim(curve, time);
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
			this.timer += Time.deltaTime;
			base.GetComponent<Camera>().fieldOfView = this.curve.Evaluate(this.timer / this.time);
			if (this.timer >= this.time)
			{
				base.enabled = false;
			}
		}
	}
}
