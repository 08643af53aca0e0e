/*
 * When the skill spawns, records the start point and picks the skill's target, or the user if
 * there is no target. Each frame it then slerps from the start toward that transform's current
 * position over time seconds.
 */
using UnityEngine;

namespace Game
{
	public class MoveSlerpTarget :SkillBaseAssist {

		Transform target;
		float timer;
		public float time = 0.5f;
		public float moveForwardMulti = 10;

		Vector3 originPos;
		// Use this for initialization
		void Awake () {
			skillBase.doSkillSpawned += skillBase_doSkillSpawned;
		}

		void skillBase_doSkillSpawned ()
		{
			timer = 0;
			originPos = transform.position;

			if (skillBase.skillInfo.target != null)
				target = skillBase.skillInfo.target.transform;
			else
				target = skillBase.skillInfo.user.transform;

		}

		// Update is called once per frame
		void Update () {
			if (target != null)
			{
				timer += Time.deltaTime;
				// Vector3.Slerp clamps t past 1, so the object then stays on the target.
				transform.position = Vector3.Slerp(originPos, target.position, timer / time);
			}
			else
			{
				// Without a target, the object flies forward at moveForwardMulti units per second.
				transform.position += transform.forward * Time.deltaTime * moveForwardMulti;
			}
		}
	}
}
