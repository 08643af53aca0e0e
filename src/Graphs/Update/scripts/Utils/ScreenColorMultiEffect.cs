/*
 * Asks the shared OBROBEXScreenColorMultiHolder to play this gradient over time, on enable, on
 * skill spawn, or both.
 */
using UnityEngine;

namespace Game
{
	public class ScreenColorMultiEffect : SkillBaseAssist
	{
		public Gradient gradient;

		public float time;

		public bool atEnable;

		public bool atSpawned;

		private void Awake()
		{
			// Always subscribes; atSpawned is checked when the skill spawns instead.
			this.skillBase.doSkillSpawned += this.OnSkillSpawned;
		}

		private void OnSkillSpawned()
		{
			if (this.atSpawned)
			{
				OBROBEXScreenColorMultiHolder.ins.StartAnim(this.time, this.gradient);
			}
		}

		private void OnEnable()
		{
			if (this.atEnable)
			{
				OBROBEXScreenColorMultiHolder.ins.StartAnim(this.time, this.gradient);
			}
		}
	}
}
