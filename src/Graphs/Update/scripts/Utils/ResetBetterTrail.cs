/*
 * Clears the trail on disable and on enable, then clears it again 0.1 seconds after enable,
 * passing false first and true last.
 */
using System.Collections;
using System.Collections.Generic;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

public class ResetBetterTrail : MonoBehaviour
{
	public Trail betterTrail;

	private void OnEnable()
	{
		base.StartCoroutine(this.ClearDelay());
	}

	private IEnumerator ClearDelay()
	{
		this.betterTrail.ClearSystem(false);
		yield return new WaitForSeconds(0.1f);
		this.betterTrail.ClearSystem(true);
		yield break;
	}

	private void OnDisable()
	{
		this.betterTrail.ClearSystem(false);
	}
}
