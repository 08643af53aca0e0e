/*
 * Drives a screen color multiply effect from a gradient over a set time: StartAnim switches on
 * this component and multiEffectCom, Update samples the gradient each frame, and once the timer
 * passes time both are switched off again.
 */
using UnityEngine;

namespace Game
{
	public class OBROBEXScreenColorMultiHolder : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake; callers such as ScreenColorMultiEffect reach the holder through it.
		/// </summary>
		public static OBROBEXScreenColorMultiHolder ins;

		public OBROBEXScreenColorMulti multiEffectCom;

		private float time;

		private Gradient gradient;

		private float timer;

		private void Awake()
		{
			OBROBEXScreenColorMultiHolder.ins = this;
			// Stays idle until StartAnim enables it.
			base.enabled = false;
			this.multiEffectCom.enabled = false;
		}

		private void Update()
		{
			if (this.timer <= this.time)
			{
				this.timer += Time.deltaTime;
				Color color = this.gradient.Evaluate(this.timer / this.time);
				this.multiEffectCom.color = color;
			}
			else
			{
				base.enabled = false;
				this.multiEffectCom.enabled = false;
			}
		}

		public void StartAnim(float time, Gradient gradient)
		{
			this.time = time;
			this.gradient = gradient;
			this.timer = 0f;
			base.enabled = true;
			this.multiEffectCom.enabled = true;
			this.multiEffectCom.color = Color.white;
		}
	}
}
