using UnityEngine;
using GameClient;

namespace Game
{
	public class SkillAffectOverlapWhenUserDeath : SkillAffectOverlapAliveDelay 
	{
		bool _startTimer;
		void Awake () 
		{
			skillBase.doSkillSpawned += () => 
			{
				_startTimer = false;
				timer = 0;
				skillBase.skillInfo.user.characterHealth.doDeath += murderer => 
				{
					_startTimer = true;
				};
			};
		}
		
		void Update () 
		{
			if (_startTimer) 
			{
				timer += Time.deltaTime;
				if(timer >= delay)
				{
					OnSkillAffect ();
				}
			}
		}
	}
}
