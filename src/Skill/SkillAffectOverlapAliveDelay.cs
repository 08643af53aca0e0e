/*
 * Fires the overlap affect once, on the first frame after timer reaches delay. OnEnable clears
 * timer and the fired flag.
 */
using UnityEngine;
using GameClient;

namespace Game
{
	public class SkillAffectOverlapAliveDelay : SkillAffectOverlapAlive 
	{
		public float delay;
		[System.NonSerialized]
		public float timer;
		bool alreadyEffect;

		void Awake () 
		{
			
		}
		void OnEnable()
		{
			timer = 0;
			alreadyEffect = false;
		}

		void Update () {
			if (!alreadyEffect) 
			{
				// With delay 0, this fires on the first Update.
				if (timer < delay) 
				{
					timer += Time.deltaTime;
				} 
				else if(timer >= delay)
				{
					alreadyEffect = true;
					OnSkillAffect ();
				}
			}
		}
	}
}
