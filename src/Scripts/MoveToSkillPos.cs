/*
 * When the skill spawns, records the start point and the vector to the skill's position. For time
 * seconds it then sets the position to start plus curve(elapsed/time) times that vector, and can
 * keep the start height.
 */
using UnityEngine;

namespace Game
{
    public class MoveToSkillPos : SkillBaseAssist
	{
		public AnimationCurve curve;
		public float time;
		public bool ignoreY;
		private float timer;
		private Vector3 originPos;
		private Vector3 distance;
		// Use this for initialization
		void Awake ()
		{
			skillBase.doSkillSpawned += OnSpawned;
		}

		void OnSpawned()
		{
			timer = 0;
			originPos = transform.position;
			distance = skillBase.skillInfo.position - originPos;
		}

		// Update is called once per frame
		void Update ()
		{
			if (timer < time)
			{
				timer += Time.deltaTime;
				transform.position = curve.Evaluate(timer / time) * distance + originPos;
				if(ignoreY)
				{
					transform.SetPositionY(originPos.y);
				}
			}
		}
	}
}
