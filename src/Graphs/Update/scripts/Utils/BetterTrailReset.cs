/*
 * Clears the assigned trail every time this object is enabled.
 */
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

public class BetterTrailReset : MonoBehaviour
{
	public Trail trail;

	private void OnEnable()
	{
		this.trail.ClearSystem(true);
	}
}
