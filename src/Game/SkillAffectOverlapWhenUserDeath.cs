/*
 * Starts the affect timer when the skill's user dies. Each spawn resets the timer and subscribes
 * to that user's health once.
 */
using UnityEngine;
using GameClient;

namespace Game
{
	public class SkillAffectOverlapWhenUserDeath : SkillAffectOverlapAliveDelay 
	{
		bool _startTimer;
		object _subscribedHealth;
		void Awake () 
		{
			skillBase.doSkillSpawned += () => 
			{
				_startTimer = false;
				timer = 0;
				var health = skillBase.skillInfo.user.characterHealth;
				if (!ReferenceEquals (health, _subscribedHealth))
				{
					_subscribedHealth = health;
					health.doDeath += murderer => 
					{
						// Only the latest subscribed health may start the timer; older handlers
						// stay attached but do nothing.
						if (ReferenceEquals (health, _subscribedHealth))
						{
							_startTimer = true;
						}
					};
				}
			};
		}
		
		void Update () 
		{
			if (_startTimer) 
			{
				timer += Time.deltaTime;
				// After delay, this calls OnSkillAffect every frame until a new spawn clears
				// _startTimer.
				if(timer >= delay)
				{
					OnSkillAffect ();
				}
			}
		}
	}
}
