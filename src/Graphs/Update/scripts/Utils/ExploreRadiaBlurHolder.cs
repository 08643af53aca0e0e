/*
 * Starts a radial blur animation centred on the screen when the object is enabled, when its skill
 * spawns, or both, as atEnable and atSpawned choose.
 */
using UnityEngine;

namespace Game
{
	public class ExploreRadiaBlurHolder : SkillBaseAssist
	{
		public AnimationCurve curve;

		public float time;

		public float disableTime;

		public bool atEnable;

		public bool atSpawned;

		private void Awake()
		{
			// Without a skillBase only the enable trigger can fire.
			if (this.skillBase != null)
			{
				this.skillBase.doSkillSpawned += this.OnSkillSpawned;
			}
		}

		private void OnSkillSpawned()
		{
			if (this.atSpawned)
			{
				OBROBEXRadialBlur.StartAnimation(this.curve, this.time, this.disableTime, null, new Vector2(0.5f, 0.5f));
			}
		}

		private void OnEnable()
		{
			if (this.atEnable)
			{
				OBROBEXRadialBlur.StartAnimation(this.curve, this.time, this.disableTime, null, new Vector2(0.5f, 0.5f));
			}
		}
	}
}
