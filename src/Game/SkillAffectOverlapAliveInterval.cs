/*
 * Calls the overlap affect repeatedly: after delay, once per interval for during seconds.
 */
using UnityEngine;
using GameClient;
using HeavyDutyInspector;

namespace Game
{
	public class SkillAffectOverlapAliveInterval : SkillAffectOverlapAliveDelay 
	{
		[RenameAttr("间隔")]
		public float interval = 0.5f;

		[RenameAttr("持续")]
		public float during = 1f;

		float timerInterval;

		void OnEnable()
		{
			timer = 0;
			timerInterval = 0;
		}

		void Update () 
		{
			timer += Time.deltaTime;
			if (timer >= delay && timer < during + delay) 
			{
				timerInterval += Time.deltaTime;
				if (timerInterval >= interval) 
				{
					// Resets to zero instead of subtracting, so overshoot is dropped; with
					// interval 0.5 and during 1 it fires at most twice.
					timerInterval = 0f;
					OnSkillAffect ();
				}
			}
		}
	}
}
