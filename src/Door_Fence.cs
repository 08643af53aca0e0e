/*
 * Slides a door up or down by curve offsets: Open and Close record the start height and pick a
 * curve, and Update applies it over time seconds.
 */
using UnityEngine;
using GameClient;

namespace Game
{
	public class Door_Fence : Door 
	{
		public AnimationCurve openYCurve;
		public AnimationCurve closeYCurve;
		public float time;

		AnimationCurve current;
		float timer;
		float originPosY;

		void Start()
		{

		}

		void Update()
		{
			if (current != null) {
				timer += Time.deltaTime;
				transform.SetPositionY (originPosY + current.Evaluate (timer / time));
				if (timer >= time)
					current = null;
			}
		}

		public override void Open ()
		{
			originPosY = transform.position.y;
			current = openYCurve;
			timer = 0f;
		}

		public override void Close ()
		{
			timer = 0f;
			// A running curve is first snapped to its value at 1, so closing starts from the fully
			// moved height.
			if(current != null)
				transform.SetPositionY(originPosY + current.Evaluate(1f));
			originPosY = transform.position.y;
			current = closeYCurve;
		}
	}
}
