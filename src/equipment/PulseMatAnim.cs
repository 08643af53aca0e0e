/*
 * Drives the material's _LightPower from a curve sampled at the seconds since this component
 * started updating.
 */
using UnityEngine;
using GameClient;

namespace Game
{
	public class PulseMatAnim : MonoBehaviour {
		public Material mat;
		public AnimationCurve _LightPowerCurve;

		float t;

		void Start () 
		{
		}
		
		void Update () {
			t += Time.deltaTime;
			mat.SetFloat ("_LightPower", _LightPowerCurve.Evaluate (t));
		}
	}
}
