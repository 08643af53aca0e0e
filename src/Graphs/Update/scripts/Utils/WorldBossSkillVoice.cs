/*
 * Plays a random voice clip from AudioResources when the character prepares a skill, at most once
 * per interval.
 */
using System;
using UnityEngine;

namespace Game
{
	public class WorldBossSkillVoice : MonoBehaviour
	{
		private CharacterSkill _characterSkill;

		public OBROBEXUtility.RangeFloat IntervalRange;

		public float Volume = 1f;

		public string[] AudioResources;

		private float _currentInterval;

		private float _lastTime;

		private AudioSource _audioSource;

		private void Awake()
		{
			// With no clips it does nothing and never subscribes.
			if (this.AudioResources == null || this.AudioResources.Length == 0)
			{
				return;
			}
			this._audioSource = base.GetComponent<AudioSource>();
			this._characterSkill = base.GetComponent<CharacterSkill>();
			// Drawn once here, so every later gap uses this same value.
			this._currentInterval = this.IntervalRange.Random;
			this._lastTime = Time.time;
			this._characterSkill.OnSkillPrepare += delegate(SkillUseInfo info, CharacterSkillSlot slot)
			{
				// Example: interval 5, last play at 10; a prepare at 14 stays silent, one at 15.1
				// plays.
				if (Time.time - this._lastTime > this._currentInterval)
				{
					this._lastTime = Time.time;
					int num = UnityEngine.Random.Range(0, this.AudioResources.Length);
					this._audioSource.PlayOneShot(Resources.Load<AudioClip>("update/audio/" + this.AudioResources[num]), this.Volume);
				}
			};
		}
	}
}
