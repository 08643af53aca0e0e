/*
 * Animates six shader properties from the curves and gradients in Curve, all sampled at
 * elapsed/TotalTime: move tint and power, UV scroll speeds, and rim color and power. OnEnable
 * restarts the clock and applies a frame right away; Update keeps sampling until TotalTime has
 * passed.
 */
using UnityEngine;
namespace Game
{
	public class RimUVMoveAni : MonoBehaviour
	{
		[System.Serializable]
		public struct RUVMcurve
		{
			public Gradient TexMoveTint;
			public AnimationCurve TexMovePower;
			public AnimationCurve MoveSpeedX;
			public AnimationCurve MoveSpeedY;
			public Gradient RimColor;
			public AnimationCurve RimPower;
		}

		public RUVMcurve Curve;

		public float TotalTime;
		public Renderer Rend;

		float usedTime;

		/// <summary>
		/// Whenever the inspector changes, Rend is replaced with this object's renderer, and any
		/// other assignment is overwritten.
		/// </summary>
		void OnValidate()
		{
			Rend = GetComponent<Renderer>();
		}

		void OnEnable()
		{
			usedTime = 0;
			ani();
		}

		// Update is called once per frame
		void Update()
		{
			if (usedTime < TotalTime)
			{
				ani();
			}
		}

		void ani()
		{
			// ani moves the clock forward itself, so the call in OnEnable already uses up one
			// deltaTime.
			usedTime += Time.deltaTime;

			var timeProgress = usedTime / TotalTime;

			Rend.material.SetColor("_TexMoveTint", Curve.TexMoveTint.Evaluate(timeProgress));
			Rend.material.SetFloat("_TexMovePower", Curve.TexMovePower.Evaluate(timeProgress));
			Rend.material.SetFloat("_SpeedX", Curve.MoveSpeedX.Evaluate(timeProgress));
			Rend.material.SetFloat("_SpeedY", Curve.MoveSpeedY.Evaluate(timeProgress));
			Rend.material.SetColor("_RimColor", Curve.RimColor.Evaluate(timeProgress));
			Rend.material.SetFloat("_RimPower", Curve.RimPower.Evaluate(timeProgress));
		}
	}
}
