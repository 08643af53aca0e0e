/*
 * Switches the listed components, particle emission, objects, colliders and smoke trails all
 * together: on when the skill is enabled, off when SkillBase.Despawn calls FadeOut. With
 * despawnAfterFade set, it waits despawnDelay seconds after fading and then returns the skill to
 * the pool through DespawnImmediately.
 */
using System.Collections;
using HeavyDutyInspector;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

namespace Game
{
	public class SkillFadeOut : SkillBaseAssist
	{
		public bool despawnAfterFade;

		[HideConditional("despawnAfterFade", true)]
		public float despawnDelay;

		[ComplexHeader("object to fade", Style.Box, Alignment.Center, ColorEnum.White, ColorEnum.Yellow)]
		public MonoBehaviour[] componentsToDisable;

		public ParticleSystem[] particleToDisEmit;

		public GameObject[] objectToDisable;

		public Collider[] colliderToDisable;

		public SmokeTrail[] smokeToDIsEmit;

		/// <summary>
		/// Turns everything back on when a pooled skill is reused, undoing its previous fade.
		/// </summary>
		private void OnEnable()
		{
			Fade(true);
		}

		public void FadeOut()
		{
			Fade(false);
		}

		/// <summary>
		/// Every array must be assigned, even if empty, and hold no null entries.
		/// </summary>
		private void Fade(bool active)
		{
			int i = 0;
			for (int num = componentsToDisable.Length; i < num; i++)
			{
				componentsToDisable[i].enabled = active;
			}
			int j = 0;
			for (int num2 = particleToDisEmit.Length; j < num2; j++)
			{
				particleToDisEmit[j].enableEmission = active;
			}
			int k = 0;
			for (int num3 = objectToDisable.Length; k < num3; k++)
			{
				objectToDisable[k].SetActive(active);
			}
			int l = 0;
			for (int num4 = colliderToDisable.Length; l < num4; l++)
			{
				colliderToDisable[l].enabled = active;
			}
			int m = 0;
			for (int num5 = smokeToDIsEmit.Length; m < num5; m++)
			{
				smokeToDIsEmit[m].Emit = active;
			}
			// Without despawnAfterFade, the faded object stays active until something else calls
			// DespawnImmediately.
			if (despawnAfterFade && !active)
			{
				StartCoroutine(DespawnDelay());
			}
		}

		private IEnumerator DespawnDelay()
		{
			yield return new WaitForSeconds(despawnDelay);
			skillBase.DespawnImmediately();
		}
	}
}
