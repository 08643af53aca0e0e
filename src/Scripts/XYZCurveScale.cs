/*
 * Holds three curves, each with a scale, and turns one progress value into a vector of each
 * curve's value times its scale.
 */
using UnityEngine;

[System.Serializable]
public struct XYZCurveScale {
	public AnimationCurve CurveX;
	public float ScaleX;

	public AnimationCurve CurveY;
	public float ScaleY;

	public AnimationCurve CurveZ;
	public float ScaleZ;

	public Vector3 Evaluate(float progress)
	{
		return new Vector3(CurveX.Evaluate(progress) * ScaleX,
			CurveY.Evaluate(progress) * ScaleY,
			CurveZ.Evaluate(progress) * ScaleZ);
	}
}
